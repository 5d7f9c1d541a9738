/*
 * Reads AsistenciasCelula entities through the Entity Framework repository base, without any
 * church filter, plus a lookup by AsistenciasCelulaId.
 */
using System.Linq;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Celulas;
using SYTAREX.Evdenia.Modelo.Entities;


namespace SYTAREX.Evdenia.Modelo.DAL.Celulas
{
    public class AsistenciasCelulaRepository : EntityFrameworkRepository<AsistenciasCelula>, IAsistenciasCelulaRepository
    {
    		public AsistenciasCelulaRepository(EvdeNiaDlloEntities context)
    			: base(context)
    		{
    
    		}
    
    		#region IAsistenciasCelulaRepository Members
    
    		public virtual IQueryable<AsistenciasCelula> GetAll()
    		{
    			// Returns every row; no session church filter is applied here.
    			return objectSet;
    		}
    				
    		public virtual AsistenciasCelula GetByKey(int _AsistenciasCelulaId)
    		{
    			return objectSet.SingleOrDefault(e => e.AsistenciasCelulaId == _AsistenciasCelulaId);
    		}
    		#endregion

    		/// <summary>
    		/// Exposes the base context as the concrete EvdeNiaDlloEntities type.
    		/// </summary>
    		public EvdeNiaDlloEntities Context
    		{
    			get { return (EvdeNiaDlloEntities)base.Context; }
    		}
    }
}
