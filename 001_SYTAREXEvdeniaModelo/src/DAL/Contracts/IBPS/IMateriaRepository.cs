/*
 * Declares Materia data access on top of IRepository, adding lookup by integer key.
 */
using SYTAREX.Evdenia.Modelo.Entities;
namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS
{
    public interface IMateriaRepository : IRepository<Materia>
    {
        Materia GetByKey(int _MateriaId);
    }
}
