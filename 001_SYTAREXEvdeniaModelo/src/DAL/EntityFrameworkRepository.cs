using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using System.Collections.Generic;
using SYTAREX.Evdenia.Modelo.Util;
using SYTAREX.Evdenia.Modelo.Entities;

namespace SYTAREX.Evdenia.Modelo.DAL
{
    /// <summary>
    /// Contract for repository pattern that handles the DAL operation on a single Entity.
    /// </summary>
    /// <typeparam name="T">Generic entity type on which action will be performed.Type of the entity on which DAL operation need to be performed.</typeparam>
    public class EntityFrameworkRepository<T> : IRepository<T> where T : class
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the EntityFramework for repository.
        /// </summary>
        /// <param name="context">The data context.</param>
        /// <exception cref="System.ArgumentNullException">If parameter context is null.</exception>
        public EntityFrameworkRepository(DbContext context)
        {
            // Fails early so a repository never holds a null context.
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            this.context = context;
            this.objectSet = context.Set<T>();
        }

        #endregion

        #region Public Members

        #region Query

        /// <summary>
        /// Gets all entities of type {T}
        /// </summary>
        /// <returns>IQueryable of type {T} for further query refining.</returns>
        public virtual IQueryable<T> GetAll()
        {
            // Unfiltered. Derived classes may override this to scope results, as PersonaRepository
            // does.
            return objectSet;
        }

        /// <summary>
        /// Gets an entity by key.
        /// </summary>
        /// <param name="id">The entity Id.</param>
        /// <returns>Entity of type {T}</returns>
        public T GetByKey(int id)
        {
            // Find looks in the tracked entities first and only queries the database on a miss. It
            // returns null when no row has this key.
            return objectSet.Find(id);
        }

        /// <summary>
        /// Async gets an entity by key.
        /// </summary>
        /// <param name="id">The entity Id.</param>
        /// <returns>Entity of type {T}</returns>
        public virtual async Task<T> GetByKeyAsync(int id)
        {
            return await objectSet.FindAsync(id);
        }

        /// <summary>
        /// The include path is a string and is not checked until the query runs. Because it calls
        /// the virtual GetAll, overrides keep their filters.
        /// </summary>
        public virtual IQueryable<T> GetAll(string include)
        {
            return GetAll().Include(include);
        }

        #endregion

        #region Command

        /// <summary>
        /// Adds an entity.
        /// </summary>
        /// <param name="entity">The entity to be added.</param>
        /// <exception cref="System.ArgumentNullException">If parameter entity is null.</exception>
        public virtual void Add(T entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // Only marks the entity Added. Nothing is written until the unit of work saves.
            objectSet.Add(entity);
        }

        /// <summary>
        /// Remove an entity.
        /// </summary>
        /// <param name="entity">The entity to be removed.</param>
        /// <exception cref="System.ArgumentNullException">If parameter entity is null.</exception>
        public virtual void Remove(T entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            this.objectSet.Remove(entity);
        }

        /// <summary>
        /// Remove an entity by its id.
        /// </summary>
        /// <param name="id">The entity Id.</param>
        public virtual void Remove(int id)
        {
            // When the id does not exist, GetByKey returns null and the Remove below throws
            // ArgumentNullException.
            T entity = GetByKey(id);
            this.Remove(entity);
        }

        /// <summary>
        /// Updates an entity.
        /// </summary>
        /// <param name="entity">The entity to be updated.</param>
        /// <exception cref="System.ArgumentNullException">If parameter entity is null.</exception>
        public virtual void Update(T entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // Attaching first avoids the exception EF raises when a detached entity's state is set
            // directly. It also means the whole entity is marked modified.
            if (context.Entry(entity).State == EntityState.Detached)
                objectSet.Attach(entity);
            // Marks every scalar property modified, so unset properties overwrite stored values
            // with their defaults.
            context.Entry(entity).State = System.Data.Entity.EntityState.Modified;
        }

        #endregion

        /// <summary>
        /// Disposes EntityFrameworkRepository instance.
        /// </summary>
        public void Dispose()
        {
            // Disposes the shared context, which breaks any other repository or unit of work built
            // on it.
            context.Dispose();
        }

        #endregion

        #region Accessors

        public DbContext Context
        {
            get { return this.context; }
        }

        #endregion

        private DbContext context;
        protected DbSet<T> objectSet;
    }
}
