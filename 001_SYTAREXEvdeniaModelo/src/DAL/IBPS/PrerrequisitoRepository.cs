using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
using SYTAREX.Evdenia.Modelo.Entities;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.DAL.IBPS
{
    /// <summary>
    /// class <c>PrerrequisitoRepository</c>.
    /// Clase para aceder datos de <c>Prerrequisito</c>.
    /// </summary>
    public class PrerrequisitoRepository : EntityFrameworkRepository<Prerrequisito>, IPrerrequisitoRepository
    {
        public PrerrequisitoRepository(EvdeNiaDlloEntities context) : base(context) { }

        /// <summary>
        /// Obtiene Prerrequisitos por sus parámetros.
        /// </summary>
        /// <returns>Colección de Prerrequisitos.</returns>
        public virtual ICollection<Prerrequisito> GetAll()
        {
            return objectSet.ToList();
        }

        /// <summary>
        /// Obtiene Prerrequisito por su Id
        /// </summary>
        /// <param name="_PrerrequisitoId">Id de Prerrequisito</param>
        /// <returns>Objeto Prerrequisito</returns>
        public virtual Prerrequisito GetByKey(int _PrerrequisitoId)
        {
            // Returns null when the id is missing and throws if more than one row matches.
            return objectSet.SingleOrDefault(e => e.PrerrequisitoId == _PrerrequisitoId);

        }

        #region Propiedades

        public new EvdeNiaDlloEntities Context => (EvdeNiaDlloEntities)base.Context;

        #endregion
    }
}
