/*
 * Limits TiposReunione to the session's church. GetAll filters by SessionManager.IglesiaId, and
 * GetByKeyAsync checks the same value after loading by key.
 */
using System.Linq;
using System.Threading.Tasks;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Util;


namespace SYTAREX.Evdenia.Modelo.DAL.Admin
{
	public class TiposReunioneRepository : EntityFrameworkRepository<TiposReunione>, ITiposReunioneRepository
    {
        public TiposReunioneRepository(EvdeNiaDlloEntities context)
            : base(context)
        {

        }

        public override IQueryable<TiposReunione> GetAll()
        {
            return objectSet.Where(t => t.IglesiaId == SessionManager.IglesiaId);
        }

        public async Task<TiposReunione> GetByKeyAsync(int id)
        {
            var m = await base.GetByKeyAsync(id);
            // The base lookup is not scoped, so a row found for another church is hidden as null.
            // For example, IglesiaId 3 with session church 5 gives null.
            return m != null && m.IglesiaId == SessionManager.IglesiaId ? m : null;
        }

        public EvdeNiaDlloEntities Context
        {
            get { return (EvdeNiaDlloEntities)base.Context; }
        }

    }
}
