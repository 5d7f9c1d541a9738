/*
 * Provides create, read, update and delete for Iglesia records. Reads go straight to the
 * repository as deferred queries. Each write opens a unit of work, stages the change on the
 * repository and calls Save before the unit is disposed.
 */
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.DAL.Admin;
using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Services.Contracts;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.Services
{
    public partial class IglesiaService : IIglesiaService, IEvdeNiaService<Iglesia>
    {
        private readonly IUnitOfWorkFactory uowFactory;
        private readonly IIglesiaRepository repository;
        /// <summary>
        /// The default constructor shares one new context between the factory and the repository;
        /// the second constructor takes both from the caller instead.
        /// </summary>
        public IglesiaService()
        {
            var db = new EvdeNiaDlloEntities();
            this.uowFactory = new EntityFrameworkUnitOfWorkFactory(db);
            this.repository = new IglesiaRepository(db);
        }

        public IglesiaService(IUnitOfWorkFactory uowFactory, IIglesiaRepository repository)
        {
            this.uowFactory = uowFactory;
            this.repository = repository;
        }

        public IQueryable<Iglesia> GetAll()
        {
            return repository.GetAll();
        }

        public void Create(Iglesia entity)
        {
            using (IUnitOfWork unit = this.uowFactory.Create())
            {
                repository.Add(entity);
                unit.Save();
            }
        }

        public Iglesia GetByKey(int id)
        {
            return repository.GetByKey(id);
        }

        public void Edit(Iglesia entity)
        {
            using (IUnitOfWork unit = this.uowFactory.Create())
            {
                repository.Update(entity);
                unit.Save();
            }
        }

        public void Delete(int id)
        {
            using (IUnitOfWork unit = this.uowFactory.Create())
            {
                // Remove receives the entity fetched by GetByKey, so deleting needs one lookup
                // before the save.
                repository.Remove(repository.GetByKey(id));
                unit.Save();
            }
        }
    }
}
