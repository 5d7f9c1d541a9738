/*
 * Declares TiposReunione data access on top of IRepository, adding lookup by integer key.
 */
using SYTAREX.Evdenia.Modelo.Entities;

namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin
{
    public interface ITiposReunioneRepository : IRepository<TiposReunione>
    {
        TiposReunione GetByKey(int _TipoReunionId);
    }
}
