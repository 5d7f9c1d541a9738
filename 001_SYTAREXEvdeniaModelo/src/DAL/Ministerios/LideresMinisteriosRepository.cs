/*
 * Uses the generic Entity Framework repository for LideresMinisterios unchanged and exposes it
 * through ILideresMinisteriosRepository.
 */
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Ministerios;
using SYTAREX.Evdenia.Modelo.Entities;
using System.Data.Entity;

namespace SYTAREX.Evdenia.Modelo.DAL.Ministerios
{
    public class LideresMinisteriosRepository : EntityFrameworkRepository<LideresMinisterios>, ILideresMinisteriosRepository
    {
        public LideresMinisteriosRepository(DbContext context) : base(context)
        {
        }
    }
}
