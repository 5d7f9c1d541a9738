/*
 * Restricts the generic Persona repository to the church held in Util.SessionManager.IglesiaId.
 * GetAll also drops rows that have a FechaBaja, and GetMiembros narrows that set further by
 * Perfil. GetByKey loads Municipio and returns null for a person of another church.
 */
using System.Data.Entity;
using System.Linq;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Miembros;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Util;

namespace SYTAREX.Evdenia.Modelo.DAL.Miembros
{
    /// <summary>
    /// Specific repository for the Persona entity.
    /// </summary>
    public class PersonaRepository : EntityFrameworkRepository<Persona>, IPersonaRepository
    {
        public PersonaRepository(EvdeNiaDlloEntities context) : base(context)
        {
        }
        public new EvdeNiaDlloEntities Context
        {
            get { return (EvdeNiaDlloEntities)base.Context; }
        }

        public override IQueryable<Persona> GetAll()
        {
            // Both conditions become part of the SQL. FechaBaja must be null, and IglesiaId is
            // compared with the session value that is current when the query runs.
            return objectSet.Where(p => p.FechaBaja == null && p.IglesiaId == Util.SessionManager.IglesiaId);
        }

        public IQueryable<Persona> GetMiembros()
        {
            // The enum names are turned into strings before the query because LINQ to Entities
            // cannot translate ToString inside the expression.
            string lider = PerfilesMiembros.Lider.ToString();
            string miembro = PerfilesMiembros.Asistente.ToString();
            return GetAll().Where(p => p.Perfil == lider || p.Perfil == miembro);
        }

        public new Persona GetByKey(int _PersonaId)
        {
      
            // Unlike GetAll, this lookup does not check FechaBaja. It declares the method with new
            // rather than override, so callers that use the base type get the base Find instead.
            Persona miembro = objectSet.Include("Municipio").SingleOrDefault(e => e.PersonaId == _PersonaId);
            if (miembro == null || miembro.IglesiaId != Util.SessionManager.IglesiaId)
                return null;
            return miembro;

        }

    }
}
