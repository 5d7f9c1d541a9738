using SYTAREX.Evdenia.Modelo.DAL.Contracts.Miembros;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Util;
using System.Data.Entity;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.DAL.Miembros
{
    /// <summary>
    /// class <c>SeguimientosPersonaRepository</c>.
    /// Clase para aceder datos de <c>SeguimientosPersona</c>.
    /// </summary>
    public class SeguimientosPersonaRepository : EntityFrameworkRepository<SeguimientosPersona>, ISeguimientosPersonaRepository
    {
        /// <summary>
        /// Takes the context from the caller so it shares tracked entities with other repositories.
        /// </summary>
        public SeguimientosPersonaRepository(EvdeNiaDlloEntities context) : base(context) { }

        #region Propiedades

        public new EvdeNiaDlloEntities Context => (EvdeNiaDlloEntities)base.Context; 

        #endregion

        /// <summary>
        /// Obtiene SeguimientosPersona por su Id
        /// </summary>
        /// <param name="_SeguimientosPersonaId">Id de SeguimientosPersona</param>
        /// <returns>Objeto SeguimientosPersona</returns>
        public virtual SeguimientosPersona GetByKey(int _SeguimientosPersonaId)
        {
            // SingleOrDefault returns null when the id is missing or the record belongs to another
            // church, filtered as in GetAll.
            return objectSet
                .Include(nameof(Persona))
                .Where(s => s.Encargado.IglesiaId == SessionManager.IglesiaId)
                .SingleOrDefault(e => e.SeguimientosPersonaId == _SeguimientosPersonaId);
        }

        /// <summary>
        /// The church filter goes through the person in charge, so a record without one is never
        /// returned.
        /// </summary>
        public override IQueryable<SeguimientosPersona> GetAll()
        {
            return objectSet
                .Include("Encargado")
                .Include(nameof(Seguimiento))
                .Where(s => s.Encargado.IglesiaId == SessionManager.IglesiaId);
        }

    }
}
