using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
using SYTAREX.Evdenia.Modelo.Entities;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.DAL.IBPS
{
    /// <summary>
    /// class <c>NotasCursoRepository</c>.
    /// Clase para aceder datos de <c>NotasCurso</c>.
    /// </summary>
    public class NotasCursoRepository : EntityFrameworkRepository<NotasCurso>, INotasCursoRepository
    {
        public NotasCursoRepository(EvdeNiaDlloEntities context) : base(context) { }

        /// <summary>
        /// Obtiene NotasCursos por sus parámetros.
        /// </summary>
        /// <returns>Colección de NotasCursos.</returns>
        public virtual ICollection<NotasCurso> GetAll()
        {
            return objectSet.ToList();
        }

        /// <summary>
        /// Obtiene NotasCurso por su Id
        /// </summary>
        /// <param name="_NotasCursoId">Id de NotasCurso</param>
        /// <returns>Objeto NotasCurso</returns>
        public virtual NotasCurso GetByKey(int _NotasCursoId)
        {
            // Returns null when the id is missing and throws if more than one row matches.
            return objectSet.SingleOrDefault(e => e.NotasCursoId == _NotasCursoId);

        }

        #region Propiedades

        public new EvdeNiaDlloEntities Context => (EvdeNiaDlloEntities)base.Context;

        #endregion
    }
}
