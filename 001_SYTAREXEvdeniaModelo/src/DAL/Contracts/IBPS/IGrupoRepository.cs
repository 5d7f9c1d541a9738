/*
 * Declares Grupo data access on top of IRepository, adding lookup by integer key.
 */
using SYTAREX.Evdenia.Modelo.Entities;
namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS
{
    public interface IGrupoRepository : IRepository<Grupo>
    {
        Grupo GetByKey(int _GrupoId);
    }
}
