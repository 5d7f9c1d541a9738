/*
 * Checks new Matricula records before the base repository adds them, and reads enrollments with
 * their student's Persona and their Periodo loaded. Add checks the state, then for a duplicate
 * enrollment, then the period's end date, and throws on the first failure.
 */
using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
using SYTAREX.Evdenia.Modelo.Entities;
using System;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.DAL.IBPS
{
    /// <summary>
    /// class <c>MatriculaRepository</c>.
    /// Clase para aceder datos de <c>Matricula</c>.
    /// </summary>
    public class MatriculaRepository : EntityFrameworkRepository<Matricula>, IMatriculaRepository
    {
        public MatriculaRepository(EvdeNiaDlloEntities context) : base(context) { }

        public override void Add(Matricula entity)
        {
            // States are compared as enum-name strings, so only Inactiva and Terminado are blocked
            // and any other string passes.
            if(entity.Estado == Util.EstadosMatricula.Inactiva.ToString() || entity.Estado == Util.EstadosMatricula.Terminado.ToString())
            {
                throw new Exception("Solo se pueden crear matriculas con estados Activa o Pendiente Pago.");
            }

            // Refuses a second enrollment when GetAll already holds an enrollment for this
            // student in this program.
            if(GetAll().Where(m => m.EstudianteId == entity.EstudianteId && m.ProgramaId == entity.ProgramaId).ToList().Count > 0)
            {
                throw new Exception("Este estudiante ya se encuentra matriculado en este programa.");
            }

            // The period must end strictly after the enrollment starts, so an enrollment starting
            // on the period's end date or later is refused.
            if(new PeriodoRepository(Context).GetByKey(entity.PeriodoId).FechaFin <= entity.FechaInicio)
            {
                throw new Exception("Este periodo ya no esta habilitado para realizar matriculas.");
            }

            base.Add(entity);
        }

        /// <summary>
        /// Include paths are built from entity type names, giving Estudiante.Persona and Periodo
        /// loaded, and GetByProgramaId inherits both.
        /// </summary>
        public override IQueryable<Matricula> GetAll()
        {
            return objectSet
                .Include(nameof(Estudiante) + "." + nameof(Persona))
                .Include(nameof(Periodo));
        }

        public IQueryable<Matricula> GetByProgramaId(int programaId)
        {
            return GetAll().Where(m => m.ProgramaId == programaId);
        }

        #region Propiedades

        public new EvdeNiaDlloEntities Context => (EvdeNiaDlloEntities)base.Context;

        #endregion
    }
}
