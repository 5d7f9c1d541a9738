/*
 * Reads Departamento entities through the shared Entity Framework repository base, adding a filter
 * by PaisId and a lookup by key.
 */
using System.Linq;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin;
using SYTAREX.Evdenia.Modelo.Entities;


namespace SYTAREX.Evdenia.Modelo.DAL.Admin
{
    public class DepartamentoRepository : EntityFrameworkRepository<Departamento>, IDepartamentoRepository
    {
    		public DepartamentoRepository(EvdeNiaDlloEntities context)
    			: base(context)
    		{
    
    		}
    
    		#region IDepartamentoRepository Members
    		public virtual IQueryable<Departamento> GetByPaise(int paiseId)
    		{
    			// The query is deferred and runs only when enumerated; an unknown country id gives
    			// an empty sequence.
    			return objectSet.Where(p => p.PaisId == paiseId);
            }
            				
    		public virtual Departamento GetByKey(int _DepartamentoId)
    		{
    			// Null when absent; SingleOrDefault throws if two rows share the id.
    			return objectSet.SingleOrDefault(e => e.DepartamentoId == _DepartamentoId);
    		}
    		#endregion

    		public EvdeNiaDlloEntities Context
    		{
    			get { return (EvdeNiaDlloEntities)base.Context; }
    		}
    }
}
