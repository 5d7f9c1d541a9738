using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Modelo.Entities;
using System;
using System.Data.Entity;

namespace SYTAREX.Evdenia.Modelo.DAL
{
    /// <summary>
    /// Creates and returns unit of work based on Entity framework.
    /// </summary>
    public class EntityFrameworkUnitOfWorkFactory : IUnitOfWorkFactory
    {

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UnitOfWorkFactory for a new context.        
        /// </summary>
        public EntityFrameworkUnitOfWorkFactory()
            : this(new EvdeNiaDlloEntities())
        {

        }

        /// <summary>
        /// Initializes a new instance of the UnitOfWorkFactory for an existing context.
        /// </summary>
        /// <param name="context">An exsting context.</param>
        public EntityFrameworkUnitOfWorkFactory(DbContext context)
        {
            // The factory keeps one context for its whole lifetime.
            if (context == null)
            {
                throw new ArgumentNullException("dataContext");
            }

            this.context = context;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Creates and return unit of work instance for implementing UOW pattern.
        /// </summary>
        /// <returns>UnitOfWork instance.</returns>
        public virtual IUnitOfWork Create()
        {
            if (context == null)
            {
                throw new InvalidOperationException("Context has not been initialized.");
            }

            // Every unit of work shares this same context, so disposing any one of them disposes
            // it for all the others.
            return new EntityFrameworkUnitOfWork(context);
        }

        #endregion

        #region Instance Members

        protected DbContext context = null;

        #endregion
    }
}
