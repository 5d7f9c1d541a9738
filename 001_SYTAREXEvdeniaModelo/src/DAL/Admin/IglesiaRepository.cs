/*
 * Gives access to Iglesia entities through the Entity Framework repository base, exposing the
 * whole set and a lookup by IglesiaId.
 */
using System.Linq;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin;
using SYTAREX.Evdenia.Modelo.Entities;


namespace SYTAREX.Evdenia.Modelo.DAL.Admin
{
    public class IglesiaRepository : EntityFrameworkRepository<Iglesia>, IIglesiaRepository
    {
    		public IglesiaRepository(EvdeNiaDlloEntities context)
    			: base(context)
    		{
    
    		}
    
    		#region IIglesiaRepository Members
    
    		public virtual IQueryable<Iglesia> GetAll()
    		{
    			// There is no filter here, so every Iglesia row is returned, unlike the
    			// repositories scoped by SessionManager.
    			return objectSet;
    		}
    				
    		public virtual Iglesia GetByKey(int _IglesiaId)
    		{
    			// Null if no row has this id.
    			return objectSet.SingleOrDefault(e => e.IglesiaId == _IglesiaId);
    		}
    		#endregion

    		public EvdeNiaDlloEntities Context
    		{
    			get { return (EvdeNiaDlloEntities)base.Context; }
    		}
    }
}
