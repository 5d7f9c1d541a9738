/*
 * Declares Periodo data access on top of IRepository, adding lookup by integer key.
 */
using SYTAREX.Evdenia.Modelo.Entities;

namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS
{
    public interface IPeriodoRepository : IRepository<Periodo>
    {
        Periodo GetByKey(int _PeriodoId);
    }
}
