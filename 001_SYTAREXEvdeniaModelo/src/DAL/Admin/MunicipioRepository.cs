/*
 * Queries Municipio entities through the Entity Framework repository base in three ways: all of
 * them with their Departamento, those of one department, or one by key.
 */
using System.Data.Entity;
using System.Linq;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin;
using SYTAREX.Evdenia.Modelo.Entities;


namespace SYTAREX.Evdenia.Modelo.DAL.Admin
{
    public class MunicipioRepository : EntityFrameworkRepository<Municipio>, IMunicipioRepository
    {
    		public MunicipioRepository(EvdeNiaDlloEntities context)
    			: base(context)
    		{
    
    		}
    
    		#region IMunicipioRepository Members
    
    		public virtual IQueryable<Municipio> GetAll()
    		{
                // Eager-loads the Departamento navigation, so reading a municipio's department
                // needs no extra query. The string must match the navigation property name.
                return objectSet.Include("Departamento");
            }

            public virtual IQueryable<Municipio> GetByDepartamento(int departamentoId)
            {
                // The query is deferred and, unlike GetAll, does not load Departamento.
                return objectSet.Where(m => m.DepartamentoId == departamentoId);
            }

            public virtual Municipio GetByKey(int _MunicipioId)
    		{
    			return objectSet.SingleOrDefault(e => e.MunicipioId == _MunicipioId);
    		}
    		#endregion

    		public EvdeNiaDlloEntities Context
    		{
    			get { return (EvdeNiaDlloEntities)base.Context; }
    		}
    }
}
