/*
 * Reads ResponsablesCelula entities through the Entity Framework repository base, either as all
 * rows or one by ResponsablesCelulaId.
 */
using System.Linq;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Celulas;
using SYTAREX.Evdenia.Modelo.Entities;


namespace SYTAREX.Evdenia.Modelo.DAL.Celulas
{
    public class ResponsablesCelulaRepository : EntityFrameworkRepository<ResponsablesCelula>, IResponsablesCelulaRepository
    {
    		public ResponsablesCelulaRepository(EvdeNiaDlloEntities context)
    			: base(context)
    		{
    
    		}
    
    		#region IResponsablesCelulaRepository Members
    
    		public virtual IQueryable<ResponsablesCelula> GetAll()
    		{
    			// Unfiltered: rows from every church are included.
    			return objectSet;
    		}
    				
    		public virtual ResponsablesCelula GetByKey(int _ResponsablesCelulaId)
    		{
    			// Null if absent; throws when more than one row matches.
    			return objectSet.SingleOrDefault(e => e.ResponsablesCelulaId == _ResponsablesCelulaId);
    		}
    		#endregion

    		/// <summary>
    		/// Casts the base context to EvdeNiaDlloEntities.
    		/// </summary>
    		public EvdeNiaDlloEntities Context
    		{
    			get { return (EvdeNiaDlloEntities)base.Context; }
    		}
    }
}
