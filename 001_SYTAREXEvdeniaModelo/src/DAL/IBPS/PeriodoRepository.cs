/*
 * Scopes Periodo records to the church held in SessionManager and validates them on write. Reads
 * go through GetAll, which keeps only periods whose Programa belongs to that church, so Update and
 * Validar never see another church's periods. Add runs Validar first. Update checks the dates and
 * any program change against the stored row, runs Validar, then copies the editable fields onto
 * that tracked row and saves it instead of the incoming object.
 */
using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Util;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace SYTAREX.Evdenia.Modelo.DAL.IBPS
{
    public class PeriodoRepository : EntityFrameworkRepository<Periodo>, IPeriodoRepository
    {
        public PeriodoRepository(EvdeNiaDlloEntities context) : base(context) { }

        #region Propiedades

        public new EvdeNiaDlloEntities Context => (EvdeNiaDlloEntities)base.Context;

        #endregion

        public override IQueryable<Periodo> GetAll()
        {
            return objectSet.Include(nameof(Programa)).Where(p => p.Programa.IglesiaId == SessionManager.IglesiaId);
        }

        public override async Task<Periodo> GetByKeyAsync(int id)
        {
            var periodo = GetAll(nameof(Programa)).FirstOrDefault(p => p.PeriodoId == id);

            // A missing id or a period from another church gives null.
            return (periodo?.Programa.IglesiaId == SessionManager.IglesiaId) ? periodo : null;
        }

        public override void Add(Periodo entity)
        {
            Validar(entity);

            base.Add(entity);
        }

        public override void Update(Periodo entity)
        {
            var oldPeriodo = GetAll().FirstOrDefault(p => p.PeriodoId == entity.PeriodoId);

            if (oldPeriodo == null)
                throw new Exception("El periodo no existe.");

            // Only the new start date is tested, so a change to a date now or earlier is refused
            // while a change between two future dates passes.
            if (oldPeriodo.FechaInicio != entity.FechaInicio && entity.FechaInicio <= DateTime.Now)
                throw new Exception($"La fecha de inicio del periodo ya no puede ser modificada, este periodo ya inició el {oldPeriodo.FechaInicio.ToShortDateString()}");

            // A changed end date is refused when the new date is now or earlier.
            if (oldPeriodo.FechaFin != entity.FechaFin && entity.FechaFin <= DateTime.Now)
                throw new Exception($"La fecha de fin del periodo ya no puede ser modificada, este periodo finalizó el {oldPeriodo.FechaFin.ToShortDateString()}");

            // Moving the period to another program is blocked once any enrollment or group refers
            // to it.
            if (oldPeriodo.ProgramaId != entity.ProgramaId)
            {
                //No dejar modificar si ya hay matriculas o grupos asociados
                if (new MatriculaRepository(Context).GetAll().Any(p => p.PeriodoId == entity.PeriodoId))
                    throw new Exception("El programa no puede ser modificado para este periodo, ya hay matriculas asociadas");

                if(new EntityFrameworkRepository<Grupo>(Context).GetAll().Any(p => p.PeriodoId == entity.PeriodoId))
                    throw new Exception("El programa no puede ser modificado para este periodo, ya hay grupos asociadas");
            }

            Validar(entity);

            oldPeriodo.ProgramaId = entity.ProgramaId;
            oldPeriodo.Nombre = entity.Nombre;
            oldPeriodo.FechaFin = entity.FechaFin;
            oldPeriodo.FechaInicio = entity.FechaInicio;

            base.Update(oldPeriodo);
        }

        public void Validar(Periodo entity)
        {
            // A period that starts and ends at the same moment fails as well.
            if (entity.FechaInicio >= entity.FechaFin)
                throw new Exception($"La fecha fin debe ser superior a la fecha de inicio.");

            // Names must be unique among this church's periods, and the id test lets an update
            // keep its own name.
            if (GetAll().Any(p => p.Nombre == entity.Nombre && p.PeriodoId != entity.PeriodoId))
                throw new Exception("Ya existe un periodo con este nombre");
        }

    }
}
