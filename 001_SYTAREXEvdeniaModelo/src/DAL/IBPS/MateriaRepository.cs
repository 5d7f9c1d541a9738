/*
 * Reads and writes Materia records through the shared base repository on one EvdeNiaDlloEntities
 * context, and exposes that context with its concrete type.
 */
using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
using SYTAREX.Evdenia.Modelo.Entities;
using System.Data.Entity;
using System.Data.Entity.SqlServer;

namespace SYTAREX.Evdenia.Modelo.DAL.IBPS
{
    /// <summary>
    /// class <c>MateriaRepository</c>.
    /// Clase para aceder datos de <c>Materia</c>.
    /// </summary>
    public class MateriaRepository : EntityFrameworkRepository<Materia>, IMateriaRepository
    {
        /// <summary>
        /// Without an argument, the repository creates and uses a context of its own.
        /// </summary>
        public MateriaRepository() : this(new EvdeNiaDlloEntities())
        {

        }
        public MateriaRepository(EvdeNiaDlloEntities context) : base(context) { }

        #region Propiedades

        public new EvdeNiaDlloEntities Context => (EvdeNiaDlloEntities)base.Context;  

        #endregion
    }
}
