/*
 * Extends the generic Departamento service with a queryable filter by paise id and a GetAll
 * variant that takes an include string.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.Services.Contracts
{
    public interface IDepartamentoService:IEvdeNiaService<Departamento>
    {
        IQueryable<Departamento> GetByPaise(int paiseId);
        IQueryable<Departamento> GetAllWithInclude(string include);
    }
}
