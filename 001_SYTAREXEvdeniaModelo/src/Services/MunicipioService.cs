/*
 * Manages Municipio records through a repository and a unit-of-work factory. Queries are returned
 * as IQueryable and run only when enumerated. Create, Edit and Delete each stage one change and
 * save it inside a using block. GetByDepartamento narrows the set to one department key.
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
    public class MunicipioService : IMunicipioService, IEvdeNiaService<Municipio>
    {
        private readonly IUnitOfWorkFactory uowFactory;
        private readonly IMunicipioRepository repository;
        /// <summary>
        /// Passes the same context instance to the factory and the repository, so the unit's save
        /// and the repository's staged change act on one context.
        /// </summary>
        public MunicipioService()
        {
            var db = new EvdeNiaDlloEntities();
            this.uowFactory = new EntityFrameworkUnitOfWorkFactory(db);
            this.repository = new MunicipioRepository(db);

        }

        public MunicipioService(IUnitOfWorkFactory uowFactory, IMunicipioRepository repository)
        {
            this.uowFactory = uowFactory;
            this.repository = repository;
        }

        /// <summary>
        /// Virtual, so a subclass can replace the department filter.
        /// </summary>
        public virtual IQueryable<Municipio> GetByDepartamento(int departamentoId)
        {
            return repository.GetByDepartamento(departamentoId);
        }

        public IQueryable<Municipio> GetAll()
        {
            return repository.GetAll();
        }



        public void Create(Municipio entity)
        {
            using (IUnitOfWork unit = this.uowFactory.Create())
            {
                repository.Add(entity);
                unit.Save();
            }
        }

        public Municipio GetByKey(int id)
        {
            return repository.GetByKey(id);
        }

        public void Edit(Municipio entity)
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
                // The lookup and the removal both run inside the unit, before Save is called.
                repository.Remove(repository.GetByKey(id));
                unit.Save();
            }

        }
    }
}
