/*
 * Generic service contract for an entity type T: queryable listing, create and edit by entity, and
 * lookup and delete by integer id.
 */
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.Services.Contracts
{
    public interface IEvdeNiaService<T>
    {
        IQueryable<T> GetAll();
        void Create(T entity);
        T GetByKey(int id);
        void Edit(T entity);
        void Delete(int id);
    }
}
