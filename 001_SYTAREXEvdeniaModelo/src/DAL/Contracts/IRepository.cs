/*
 * Generic data-access contract that adds, updates and removes entities, queries them lazily
 * through IQueryable with an optional include path, and fetches by integer key.
 */
using System.Linq;
using System.Threading.Tasks;

namespace SYTAREX.Evdenia.Modelo.DAL.Contracts
{
    public interface IRepository<T>
    {
        void Add(T entity);

        void Remove(T entity);

        void Update(T entity);

        IQueryable<T> GetAll();

        IQueryable<T> GetAll(string include);

        T GetByKey(int id);

        Task<T> GetByKeyAsync(int id);

        void Remove(int id);
    }
}
