using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
using SYTAREX.Evdenia.Modelo.Entities;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.DAL.IBPS
{
    /// <summary>
    /// class <c>TutoreRepository</c>.
    /// Clase para aceder datos de <c>Tutore</c>.
    /// </summary>
    public class TutoreRepository : EntityFrameworkRepository<Tutor>, ITutoreRepository
    {
        public TutoreRepository(EvdeNiaDlloEntities context) : base(context) { }

        /// <summary>
        /// Obtiene Tutores por sus parámetros.
        /// </summary>
        /// <returns>Colección de Tutores.</returns>
        public virtual ICollection<Tutor> GetAll()
        {
            return objectSet.ToList();
        }

        /// <summary>
        /// Obtiene Tutor por su Id
        /// </summary>
        /// <param name="_TutorId">Id de Tutor</param>
        /// <returns>Objeto Tutor</returns>
        public virtual Tutor GetByKey(int _TutorId)
        {
            // Returns null when the id is missing and throws if more than one row matches.
            return objectSet.SingleOrDefault(e => e.TutorId == _TutorId);

        }

        #region Propiedades

        public new EvdeNiaDlloEntities Context => (EvdeNiaDlloEntities)base.Context;

        #endregion
    }
}
