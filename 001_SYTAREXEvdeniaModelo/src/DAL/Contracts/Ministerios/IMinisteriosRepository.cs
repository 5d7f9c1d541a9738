/*
 * Declares the repository contract for Ministerio. Its empty body adds nothing to IRepository.
 */
using SYTAREX.Evdenia.Modelo.Entities;

namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.Ministerios
{
    public interface IMinisteriosRepository : IRepository<Ministerio>
    {
    }
}
