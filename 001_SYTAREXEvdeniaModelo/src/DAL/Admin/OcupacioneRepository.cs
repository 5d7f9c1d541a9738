/*
 * Scopes Ocupacion entities to the church id held by SessionManager, and builds the key lookup on
 * top of that scoped set.
 */
using System.Linq;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Util;


namespace SYTAREX.Evdenia.Modelo.DAL.Admin
{
    public class OcupacioneRepository : EntityFrameworkRepository<Ocupacion>, IOcupacioneRepository
    {
    		public OcupacioneRepository(EvdeNiaDlloEntities context)
    			: base(context)
    		{
    
    		}
    
    		#region IOcupacioneRepository Members
    
    		public override IQueryable<Ocupacion> GetAll()
    		{
                return objectSet.Where(c => c.IglesiaId == SessionManager.IglesiaId);
            }
			
            public virtual Ocupacion GetByKey(int _OcupacionId)
            {
                // Because this goes through GetAll, a row of another church yields null. For
                // example, id 7 stored with IglesiaId 2 is not found while the session holds 5.
                return GetAll().SingleOrDefault(e => e.OcupacionId == _OcupacionId);
            }
    		#endregion

    		public EvdeNiaDlloEntities Context
    		{
    			get { return (EvdeNiaDlloEntities)base.Context; }
    		}
    }
}
