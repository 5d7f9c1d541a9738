/*
 * Guards changes to Grupo records. Update reads the stored group and, when its period or subject
 * differs from the incoming one, refuses the change if any GruposMatricula row already points at
 * this group. Otherwise it releases the loaded copy and hands the incoming entity to the base
 * update.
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
    /// class <c>GrupoRepository</c>.
    /// Clase para aceder datos de <c>Grupoes</c>.
    /// </summary>
    public class GrupoRepository : EntityFrameworkRepository<Grupo>, IGrupoRepository
    {
        public GrupoRepository(EvdeNiaDlloEntities context) : base(context) { }

        #region Propiedades

        public new EvdeNiaDlloEntities Context => (EvdeNiaDlloEntities)base.Context;

        #endregion

        public override void Update(Grupo entity)
        {
            var oldGrupo = GetByKey(entity.GrupoId);

            if(oldGrupo.PeriodoId != entity.PeriodoId)
            {
                // GruposMatriculaRepository's own GetAll returns a list, so Any scans every loaded
                // enrollment row in memory.
                if (new GruposMatriculaRepository(Context).GetAll().Any(g => g.GrupoId == entity.GrupoId))
                    throw new Exception("No se puede modificar el periodo, ya hay estudiantes matriculados en este grupo");
            }

            if (oldGrupo.MateriaId != entity.MateriaId)
            {
                if (new GruposMatriculaRepository(Context).GetAll().Any(g => g.GrupoId == entity.GrupoId))
                    throw new Exception("No se puede modificar la materia, ya hay estudiantes matriculados en este grupo");
            }      
            
            // Detached so the context tracks only the incoming entity under this key when
            // base.Update handles it.
            Context.Entry(oldGrupo).State = EntityState.Detached;

            base.Update(entity);
        }      
    }
}
