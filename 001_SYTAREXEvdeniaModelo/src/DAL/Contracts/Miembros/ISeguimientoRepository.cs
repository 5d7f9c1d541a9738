/*
 * Declares Seguimiento data access on top of IRepository, adding lookup by integer key.
 */
using SYTAREX.Evdenia.Modelo.Entities;

namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.Miembros
{
    public interface ISeguimientoRepository : IRepository<Seguimiento>
    {
        Seguimiento GetByKey(int _SeguimientoId);
    }
}
