/*
 * Handles Paise records. Reads delegate to the repository as deferred queries. Every write creates
 * a unit of work, applies one repository change and saves, and the using block disposes the unit
 * even when Save throws.
 */
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.DAL.Admin;
using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Services.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.Services
{
    public class PaiseService : IPaiseService, IEvdeNiaService<Paise>
    {
        private readonly IUnitOfWorkFactory uowFactory;
        private readonly IPaiseRepository repository;
        /// <summary>
        /// One new context feeds both the factory and the repository here; the other constructor
        /// lets callers supply their own pair.
        /// </summary>
        public PaiseService()
        {
            var db = new EvdeNiaDlloEntities();
            this.uowFactory = new EntityFrameworkUnitOfWorkFactory(db);
            this.repository = new PaiseRepository(db);

        }

        public PaiseService(IUnitOfWorkFactory uowFactory, IPaiseRepository repository)
        {
            this.uowFactory = uowFactory;
            this.repository = repository;
        }

        /// <summary>
        /// No filter or include is applied; callers shape the query.
        /// </summary>
        public IQueryable<Paise> GetAll()
        {
            return repository.GetAll();
        }

        public void Create(Paise entity)
        {
            using (IUnitOfWork unit = this.uowFactory.Create())
            {
                repository.Add(entity);
                unit.Save();
            }
        }

        public Paise GetByKey(int id)
        {
            return repository.GetByKey(id);
        }

        public void Edit(Paise entity)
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
                // Fetches the entity by id and hands it to Remove, then saves within the same
                // unit.
                repository.Remove(repository.GetByKey(id));
                unit.Save();
            }

        }
    }
}
