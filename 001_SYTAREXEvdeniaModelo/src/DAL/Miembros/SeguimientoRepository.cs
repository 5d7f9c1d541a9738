/*
 * Limits Seguimiento records to the church held in SessionManager. GetAll filters on IglesiaId,
 * and GetByKeyAsync loads through the base repository, then returns null when the record is
 * missing or belongs to another church.
 */
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Miembros;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Util;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace SYTAREX.Evdenia.Modelo.DAL.Miembros
{
    /// <summary>
    /// class <c>SeguimientoRepository</c>.
    /// Clase para aceder datos de <c>Seguimiento</c>.
    /// </summary>
    public class SeguimientoRepository : EntityFrameworkRepository<Seguimiento>, ISeguimientoRepository
    {
        public SeguimientoRepository(EvdeNiaDlloEntities context) : base(context) { }

        #region Propiedades

        public new EvdeNiaDlloEntities Context => (EvdeNiaDlloEntities)base.Context; 

        #endregion

        public override IQueryable<Seguimiento> GetAll()
        {
            // The filter stays part of the query, so callers that build on GetAll still see only
            // this church's records.
            return objectSet.Where(s => s.IglesiaId == SessionManager.IglesiaId);
        }

        public new async Task<Seguimiento> GetByKeyAsync(int id)
        {
            var seguimiento = await base.GetByKeyAsync(id);

            return (seguimiento?.IglesiaId == SessionManager.IglesiaId) ? seguimiento : null;
        }

    }
}
