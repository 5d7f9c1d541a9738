using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
using SYTAREX.Evdenia.Modelo.Entities;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.DAL.IBPS
{
    /// <summary>
    /// class <c>GruposMatriculaRepository</c>.
    /// Clase para aceder datos de <c>GruposMatricula</c>.
    /// </summary>
    public class GruposMatriculaRepository : EntityFrameworkRepository<GruposMatricula>, IGruposMatriculaRepository
    {
        /// <summary>
        /// Shares the caller's context so the checks in GrupoRepository read the same state.
        /// </summary>
        public GruposMatriculaRepository(EvdeNiaDlloEntities context) : base(context) { }

        /// <summary>
        /// Obtiene GruposMatriculas por sus parámetros.
        /// </summary>
        /// <returns>Colección de GruposMatriculas.</returns>
        public virtual ICollection<GruposMatricula> GetAll()
        {
            return objectSet.ToList();
        }

        /// <summary>
        /// Obtiene GruposMatricula por su Id
        /// </summary>
        /// <param name="_MateriasMatriculaId">Id de GruposMatricula</param>
        /// <returns>Objeto GruposMatricula</returns>
        public virtual GruposMatricula GetByKey(int _MateriasMatriculaId)
        {
            // Returns null when the id is missing and throws if more than one row matches.
            return objectSet.SingleOrDefault(e => e.MateriasMatriculaId == _MateriasMatriculaId);

        }

        #region Propiedades

        public new EvdeNiaDlloEntities Context => (EvdeNiaDlloEntities)base.Context;

        #endregion
    }
}
