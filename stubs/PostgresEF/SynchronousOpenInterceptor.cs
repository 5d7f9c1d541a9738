// A small replacement EF6 provider for PostgreSQL, because no EF6 provider for PostgreSQL is served here.
// EF's async work runs synchronously here: under Mono, code after an await that really yields
// resumes without the request's HttpContext.Current, which the app reads after its awaits (ASP.NET
// on .NET Framework keeps it). Commands complete at once (BufferedCommand); opening a connection
// is done here.
using System.Data;
using System.Data.Common;
using System.Data.Entity.Infrastructure.Interception;

namespace Stubs.PostgresEF
{
    public class SynchronousOpenInterceptor : IDbConnectionInterceptor
    {
        public void Opening(DbConnection connection, DbConnectionInterceptionContext interceptionContext)
        {
            // Where EF6 would open an async query's connection with OpenAsync, this opens it with
            // Open on the calling thread, and SuppressExecution stops EF from opening it again.
            // Synchronous opens, and a connection that is already open, pass to EF unchanged.
            if (interceptionContext.IsAsync && connection.State != ConnectionState.Open)
            {
                connection.Open();
                interceptionContext.SuppressExecution();
            }
        }

        public void Opened(DbConnection connection, DbConnectionInterceptionContext interceptionContext) { }
        public void BeganTransaction(DbConnection connection, BeginTransactionInterceptionContext interceptionContext) { }
        public void BeginningTransaction(DbConnection connection, BeginTransactionInterceptionContext interceptionContext) { }
        public void Closed(DbConnection connection, DbConnectionInterceptionContext interceptionContext) { }
        public void Closing(DbConnection connection, DbConnectionInterceptionContext interceptionContext) { }
        public void ConnectionStringGetting(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
        public void ConnectionStringGot(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
        public void ConnectionStringSet(DbConnection connection, DbConnectionPropertyInterceptionContext<string> interceptionContext) { }
        public void ConnectionStringSetting(DbConnection connection, DbConnectionPropertyInterceptionContext<string> interceptionContext) { }
        public void ConnectionTimeoutGetting(DbConnection connection, DbConnectionInterceptionContext<int> interceptionContext) { }
        public void ConnectionTimeoutGot(DbConnection connection, DbConnectionInterceptionContext<int> interceptionContext) { }
        public void DatabaseGetting(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
        public void DatabaseGot(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
        public void DataSourceGetting(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
        public void DataSourceGot(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
        public void Disposed(DbConnection connection, DbConnectionInterceptionContext interceptionContext) { }
        public void Disposing(DbConnection connection, DbConnectionInterceptionContext interceptionContext) { }
        public void EnlistedTransaction(DbConnection connection, EnlistTransactionInterceptionContext interceptionContext) { }
        public void EnlistingTransaction(DbConnection connection, EnlistTransactionInterceptionContext interceptionContext) { }
        public void ServerVersionGetting(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
        public void ServerVersionGot(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext) { }
        public void StateGetting(DbConnection connection, DbConnectionInterceptionContext<ConnectionState> interceptionContext) { }
        public void StateGot(DbConnection connection, DbConnectionInterceptionContext<ConnectionState> interceptionContext) { }
    }
}
