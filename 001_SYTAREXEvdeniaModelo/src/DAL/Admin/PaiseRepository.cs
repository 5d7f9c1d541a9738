/*
 * Reads Paise entities through the Entity Framework repository base, either as the full unfiltered
 * set or one by PaisId.
 */
using System.Linq;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin;
using SYTAREX.Evdenia.Modelo.Entities;

namespace SYTAREX.Evdenia.Modelo.DAL.Admin
{
    public class PaiseRepository : EntityFrameworkRepository<Paise>, IPaiseRepository
    {
    		public PaiseRepository(EvdeNiaDlloEntities context)
    			: base(context)
    		{
    
    		}
    
    		#region IPaiseRepository Members
    
    		public virtual IQueryable<Paise> GetAll()
    		{
    			return objectSet;
    		}
    				
    		public virtual Paise GetByKey(int _PaisId)
    		{
    			// Null when no row matches; SingleOrDefault throws if more than one row has the
    			// id.
    			return objectSet.SingleOrDefault(e => e.PaisId == _PaisId);
    		}
    		#endregion

    		public EvdeNiaDlloEntities Context
    		{
    			get { return (EvdeNiaDlloEntities)base.Context; }
    		}
    }
}
