/*
 * Declares Nivel data access on top of IRepository, adding lookup by integer key.
 */
using SYTAREX.Evdenia.Modelo.Entities;
namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS
{
    public interface INiveleRepository : IRepository<Nivel>
    {
        Nivel GetByKey(int _NivelId);
    }
}
