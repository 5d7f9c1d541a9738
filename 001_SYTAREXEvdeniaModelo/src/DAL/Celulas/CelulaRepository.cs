/*
 * Scopes Celula entities to the church id held by SessionManager. GetAll filters the set by
 * IglesiaId, and GetByKeyAsync rejects a loaded row from another church.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Celulas;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Util;


namespace SYTAREX.Evdenia.Modelo.DAL.Celulas
{
	public class CelulaRepository : EntityFrameworkRepository<Celula>, ICelulaRepository
    {
        public CelulaRepository(EvdeNiaDlloEntities context)
            : base(context)
        {

        }


        public virtual IQueryable<Celula> GetAll()
        {
            return objectSet.Where(c => c.IglesiaId == SessionManager.IglesiaId);
        }



        public async Task<Celula> GetByKeyAsync(int id)
        {
            var m = await base.GetByKeyAsync(id);
            // Returns null both when no row exists and when the row belongs to another church, so
            // callers cannot tell the two cases apart.
            return m != null && m.IglesiaId == SessionManager.IglesiaId ? m : null;
        }

        public EvdeNiaDlloEntities Context
        {
            get { return (EvdeNiaDlloEntities)base.Context; }
        }
    }
}
