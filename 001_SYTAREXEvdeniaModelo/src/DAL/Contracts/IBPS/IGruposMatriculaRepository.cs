/*
 * Declares GruposMatricula data access on top of IRepository, adding lookup by integer key.
 */
using SYTAREX.Evdenia.Modelo.Entities;
namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS
{
    public interface IGruposMatriculaRepository : IRepository<GruposMatricula>
    {
        GruposMatricula GetByKey(int _MateriasMatriculaId);
    }
}
