/*
 * A factory hands out disposable units of work, which callers save either synchronously or
 * asynchronously and must then dispose.
 */
using System;
using System.Threading.Tasks;

namespace SYTAREX.Evdenia.Modelo.DAL.Contracts
{
    public interface IUnitOfWorkFactory
    {
        IUnitOfWork Create();
    }

    public interface IUnitOfWork : IDisposable
    {
        void Save();
        Task<int> SaveAsync();
    }
    
}
