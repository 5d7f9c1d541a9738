// A small replacement EF6 provider for PostgreSQL, because no EF6 provider for PostgreSQL is served here.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using Npgsql;

namespace Stubs.PostgresEF
{
    /// <summary>EF6 provider services for Npgsql: SQL generation and commands that buffer their results.</summary>
    public sealed class PostgresProviderServices : DbProviderServices
    {
        public static readonly PostgresProviderServices Instance = new PostgresProviderServices();

        static PostgresProviderServices()
        {
            DbInterception.Add(new SynchronousOpenInterceptor());
        }
        static readonly PostgresProviderManifest Manifest = new PostgresProviderManifest();

        /// <summary>
        /// Always returns "15" without asking the server, unlike Npgsql's EF6 provider, which takes
        /// the token from the connection's server version.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) { return "15"; }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) { return Manifest; }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var gen = new SqlGenerator();
            var cmd = new NpgsqlCommand(gen.Generate(commandTree));
            foreach (var p in commandTree.Parameters)
                cmd.Parameters.Add(new NpgsqlParameter(p.Key, SqlGenerator.NpgType(p.Value)));
            foreach (var p in gen.Parameters) cmd.Parameters.Add(p);
            return CreateCommandDefinition(new BufferedCommand(cmd));
        }

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
        {
            parameter.Value = value ?? DBNull.Value;
        }
    }
}
