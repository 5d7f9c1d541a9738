/*
 * Contract for Departamento data access: the generic repository operations plus a query by country
 * id and a key lookup.
 */
using System.Linq;
using SYTAREX.Evdenia.Modelo.Entities;


namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin
{
    public interface IDepartamentoRepository: IRepository<Departamento>
    {
    	IQueryable<Departamento> GetByPaise(int paiseId);
        Departamento GetByKey(int _DepartamentoId);
    }
}
