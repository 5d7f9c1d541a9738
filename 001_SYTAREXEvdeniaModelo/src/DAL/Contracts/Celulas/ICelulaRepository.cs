/*
 * Declares Celula data access on top of IRepository, adding lookup by integer key.
 */
using SYTAREX.Evdenia.Modelo.Entities;

namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.Celulas
{
    public interface ICelulaRepository : IRepository<Celula>
    {
        Celula GetByKey(int _CelulaId);
    }
}
