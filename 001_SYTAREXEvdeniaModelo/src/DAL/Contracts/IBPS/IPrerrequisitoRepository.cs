/*
 * Declares Prerrequisito data access on top of IRepository, adding lookup by integer key.
 */
using SYTAREX.Evdenia.Modelo.Entities;
namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS
{
    public interface IPrerrequisitoRepository : IRepository<Prerrequisito>
    {
        Prerrequisito GetByKey(int _PrerrequisitoId);
    }
}
