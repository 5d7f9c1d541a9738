using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Modelo.Entities;
using System;
using System.Data.Entity;
using System.Threading.Tasks;

namespace SYTAREX.Evdenia.Modelo.DAL
{
    /// <summary>
    /// Normal implementation of UnitOfWork so that the client can use it to group together
    /// the logic for an action or transaction. Uses Entity Framework.
    /// </summary>
    public class EntityFrameworkUnitOfWork : IUnitOfWork
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the EntityFrameworkUnitOfWork for a new context.        
        /// </summary>
        public EntityFrameworkUnitOfWork()
            : this(new EvdeNiaDlloEntities())
        {
        }

        /// <summary>
        /// Initializes a new instance of the EntityFrameworkUnitOfWork for a given context.
        /// </summary>
        /// <param name="context">An existing context.</param>
        public EntityFrameworkUnitOfWork(DbContext context)
        {
            if (context == null)
            {
                // The name passed here differs from the parameter name "context".
                throw new ArgumentNullException("dataContext");
            }

            this.context = context;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Saves all changes made in the context.
        /// It supports only one context per Unit of Work instance so context param can be null.
        /// </summary>
        public virtual void Save()
        {
            // Context is set to null by CloseContext, so saving after Dispose throws
            // InvalidOperationException instead of NullReferenceException.
            if (context == null)
            {
                throw new InvalidOperationException("Context has not been initialized.");
            }

            context.SaveChanges();
        }

        /// <summary>
        /// Async saves all changes made in the context.
        /// It supports only one context per Unit of Work instance so context param can be null.
        /// </summary>
        public virtual async Task<int> SaveAsync()
        {
            if (context == null)
            {
                throw new InvalidOperationException("Context has not been initialized.");
            }

            return await context.SaveChangesAsync();
        }

        /// <summary>
        /// Disposes UnitOfWork instance
        /// </summary>
        public void Dispose()
        {
            // Disposes the context passed in as well, even when it came from a factory that shares
            // it.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Gets the context instance.
        /// </summary>
        public DbContext Context
        {
            get { return context; }
        }

        /// <summary>
        /// Closes the context.
        /// </summary>
        protected virtual void CloseContext()
        {
            // Nulling the field makes a repeated close a no-op and makes later saves fail the null
            // check.
            if (context != null)
            {
                context.Dispose();
                context = null;
            }
        }

        /// <summary>
        /// Releases the context when disposing is requested.
        /// </summary>
        /// <param name="disposing">
        /// true: safe to free managed resources
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Code to dispose the service managed resources.
                    CloseContext();
                }
            }

            // Set even when disposing is false, so a later Dispose(true) would skip closing the
            // context.
            disposed = true;
        }
        #endregion

        #region Instance Members

        private bool disposed = false;

        protected DbContext context = null;

        #endregion

    }
}
