/*
 * Declares Municipio data access on top of IRepository, adding lookup by integer key and a
 * queryable filter by departamento id.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin
{
    public interface IMunicipioRepository:IRepository<Municipio>
    {
        Municipio GetByKey(int _MunicipioId);
        IQueryable<Municipio> GetByDepartamento(int departamentoId);
    }
}
