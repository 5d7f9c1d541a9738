/*
 * Exposes create, read, update and delete operations for Departamento records. Reads go straight
 * to the repository and return IQueryable, so filtering and execution happen when the caller
 * enumerates the result. Each write opens a unit of work, makes one repository change and calls
 * Save before the using block disposes the unit. GetByPaise narrows the set to one country key,
 * and GetAllWithInclude adds eager loading.
 */
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.DAL.Admin;
using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Services.Contracts;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.Services
{
    public class DepartamentoService : IDepartamentoService, IEvdeNiaService<Departamento>
    {
        private readonly IUnitOfWorkFactory uowFactory;
        private readonly IDepartamentoRepository repository;
        /// <summary>
        /// Builds the repository and the unit-of-work factory on one shared context instance, so
        /// both work on the same tracked entities.
        /// </summary>
        public DepartamentoService()
        {
            var db = new EvdeNiaDlloEntities();
            this.uowFactory = new EntityFrameworkUnitOfWorkFactory(db);
            this.repository = new DepartamentoRepository(db);

        }

        /// <summary>
        /// Lets the caller supply both collaborators instead of creating a new context.
        /// </summary>
        public DepartamentoService(IUnitOfWorkFactory uowFactory, IDepartamentoRepository repository)
        {
            this.uowFactory = uowFactory;
            this.repository = repository;
        }

        public virtual IQueryable<Departamento> GetByPaise(int paiseId)
        {
            return repository.GetByPaise(paiseId);
        }

        public IQueryable<Departamento> GetAll()
        {
            return repository.GetAll();
        }
        public IQueryable<Departamento> GetAllWithInclude(string include)
        {
            // Include takes an Entity Framework navigation path such as a related property name;
            // the string is passed through unchecked.
            return repository.GetAll().Include(include);
        }

        public void Create(Departamento entity)
        {
            using (IUnitOfWork unit = this.uowFactory.Create())
            {
                repository.Add(entity);
                unit.Save();
            }
        }

        public Departamento GetByKey(int id)
        {
            return repository.GetByKey(id);
        }

        public void Edit(Departamento entity)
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
                // Loads the entity by key first because Remove takes the entity itself, then saves
                // in the same unit.
                repository.Remove(repository.GetByKey(id));
                unit.Save();
            }

        }
    }

}
