/*
 * Declares SeguimientosPersona data access on top of IRepository, adding a lookup by integer key.
 */
using SYTAREX.Evdenia.Modelo.Entities;
namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.Miembros
{
    public interface ISeguimientosPersonaRepository : IRepository<SeguimientosPersona>
    {
        SeguimientosPersona GetByKey(int _SeguimientosPersonaId);
    }
}
