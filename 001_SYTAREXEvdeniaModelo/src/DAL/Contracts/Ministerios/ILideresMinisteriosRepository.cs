/*
 * Declares the repository contract for LideresMinisterios. Its empty body adds nothing to
 * IRepository.
 */
using SYTAREX.Evdenia.Modelo.Entities;

namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.Ministerios
{
    public interface ILideresMinisteriosRepository : IRepository<LideresMinisterios>
    {
    }
}
