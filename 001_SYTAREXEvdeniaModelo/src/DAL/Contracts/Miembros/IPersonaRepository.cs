/*
 * Declares Persona data access on top of IRepository, adding lookup by integer key and a queryable
 * GetMiembros listing.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System.Linq;
namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.Miembros
{
    public interface IPersonaRepository : IRepository<Persona>
    {
        Persona GetByKey(int _PersonaId);
        IQueryable<Persona> GetMiembros();
    }
}
