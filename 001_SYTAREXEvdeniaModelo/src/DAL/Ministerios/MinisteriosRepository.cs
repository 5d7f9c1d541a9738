/*
 * Uses the generic Entity Framework repository for Ministerio as it is and exposes it through
 * IMinisteriosRepository, with no extra queries or filters.
 */
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Ministerios;
using SYTAREX.Evdenia.Modelo.Entities;
using System.Data.Entity;

namespace SYTAREX.Evdenia.Modelo.DAL.Ministerios
{
    /// <summary>
    /// Specific repository for the Ministerio entity.
    /// </summary>
    public class MinisteriosRepository : EntityFrameworkRepository<Ministerio>, IMinisteriosRepository
    {
        public MinisteriosRepository(DbContext context) : base(context)
        {
        }
    }
}
