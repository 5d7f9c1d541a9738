/*
 * Reads DetallesAsistenciasCelula entities through the Entity Framework repository base, either
 * unfiltered or one by DetallesAsistenciasCelulaId.
 */
using System.Linq;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Celulas;
using SYTAREX.Evdenia.Modelo.Entities;


namespace SYTAREX.Evdenia.Modelo.DAL.Celulas
{
    public class DetallesAsistenciasCelulaRepository : EntityFrameworkRepository<DetallesAsistenciasCelula>, IDetallesAsistenciasCelulaRepository
    {
    		public DetallesAsistenciasCelulaRepository(EvdeNiaDlloEntities context)
    			: base(context)
    		{
    
    		}
    
    		#region IDetallesAsistenciasCelulaRepository Members
    
    		public virtual IQueryable<DetallesAsistenciasCelula> GetAll()
    		{
    			// There is no church filter, so rows across all churches are visible.
    			return objectSet;
    		}
    				
    		public virtual DetallesAsistenciasCelula GetByKey(int _DetallesAsistenciasCelulaId)
    		{
    			// Null when the id is missing; SingleOrDefault throws if the id is duplicated.
    			return objectSet.SingleOrDefault(e => e.DetallesAsistenciasCelulaId == _DetallesAsistenciasCelulaId);
    		}
    		#endregion

    		/// <summary>
    		/// A typed view of the base context for callers that need EvdeNiaDlloEntities members.
    		/// </summary>
    		public EvdeNiaDlloEntities Context
    		{
    			get { return (EvdeNiaDlloEntities)base.Context; }
    		}
    }
}
