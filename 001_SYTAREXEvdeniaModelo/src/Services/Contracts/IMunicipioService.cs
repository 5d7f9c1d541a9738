/*
 * Extends the generic Municipio service with a queryable filter by departamento id, the same
 * filter IMunicipioRepository declares.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System.Linq;
namespace SYTAREX.Evdenia.Modelo.Services.Contracts
{
    public interface IMunicipioService : IEvdeNiaService<Municipio>
    {
        IQueryable<Municipio> GetByDepartamento(int departamentoId);
    }
}
