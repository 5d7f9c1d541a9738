/*
 * Keeps Programa records inside the church held in SessionManager. GetAll filters by IglesiaId and
 * loads the Coordinador, and GetByKeyAsync hides other churches' programs by returning null. Add
 * and Update stamp the session's church on the stored row.
 */
using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Util;
using System;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.Threading.Tasks;

namespace SYTAREX.Evdenia.Modelo.DAL.IBPS
{
    /// <summary>
    /// class <c>ProgramaRepository</c>.
    /// Clase para aceder datos de <c>Programa</c>.
    /// </summary>
    public class ProgramaRepository : EntityFrameworkRepository<Programa>, IProgramaRepository
    {
        public ProgramaRepository(EvdeNiaDlloEntities context) : base(context) { }

        #region Propiedades

        public new EvdeNiaDlloEntities Context => (EvdeNiaDlloEntities)base.Context;

        #endregion

        public override IQueryable<Programa> GetAll()
        {
            return objectSet.Include("Coordinador").Where(p => p.IglesiaId == SessionManager.IglesiaId);
        }

        public override async Task<Programa> GetByKeyAsync(int id)
        {
            var programa = await base.GetByKeyAsync(id);

            return (programa?.IglesiaId == SessionManager.IglesiaId) ? programa : null;
        }

        public override void Add(Programa entity)
        {
            // Any IglesiaId set by the caller is overwritten.
            entity.IglesiaId = SessionManager.IglesiaId;

            base.Add(entity);
        }

        public override void Update(Programa entity)
        {
            // Looked up through the filtered GetAll, so a program of another church is reported as
            // missing.
            var oldPrograma = GetAll().FirstOrDefault(p => p.ProgramaId == entity.ProgramaId);

            if (oldPrograma == null)
                throw new Exception("El programa no existe.");

            oldPrograma.ProgramaId = entity.ProgramaId;
            oldPrograma.Nombre = entity.Nombre;
            oldPrograma.CoordinadorId = entity.CoordinadorId;
            // The incoming IglesiaId is ignored: only Nombre and CoordinadorId change, and the
            // program stays with the session's church.
            oldPrograma.IglesiaId = SessionManager.IglesiaId;

            base.Update(oldPrograma);
        }

    }
}
