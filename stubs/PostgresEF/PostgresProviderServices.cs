// A small replacement EF6 provider for PostgreSQL, because no EF6 provider for PostgreSQL is served here.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Text;
using Npgsql;

namespace Stubs.PostgresEF
{
    /// <summary>EF6 provider services for Npgsql: SQL generation, commands that buffer their results,
    /// and the DDL script of a store model.</summary>
    public sealed class PostgresProviderServices : DbProviderServices
    {
        public static readonly PostgresProviderServices Instance = new PostgresProviderServices();

        static PostgresProviderServices()
        {
            DbInterception.Add(new SynchronousOpenInterceptor());
        }
        static readonly PostgresProviderManifest Manifest = new PostgresProviderManifest();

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

        /// <summary>CREATE TABLE statements with keys, then foreign keys and their indexes.</summary>
        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var sb = new StringBuilder("CREATE SCHEMA IF NOT EXISTS dbo;\n");
            var container = storeItemCollection.GetItems<EntityContainer>().Single();
            var sets = container.BaseEntitySets.OfType<EntitySet>().ToList();
            foreach (var s in sets.Select(s => s.Schema ?? "dbo").Where(s => s != "dbo").Distinct())
                sb.Append("CREATE SCHEMA IF NOT EXISTS " + SqlGenerator.Q(s) + ";\n");
            foreach (var set in sets)
            {
                sb.Append("\nCREATE TABLE " + SqlGenerator.Table(set) + " (\n");
                foreach (var p in set.ElementType.Properties)
                    sb.Append("    " + SqlGenerator.Q(p.Name) + " " + ColumnType(p) + (p.Nullable ? "" : " NOT NULL") + ",\n");
                sb.Append("    PRIMARY KEY (" + string.Join(", ", set.ElementType.KeyMembers.Select(k => SqlGenerator.Q(k.Name))) + ")\n);\n");
            }
            sb.Append("\n");
            foreach (var a in container.BaseEntitySets.OfType<AssociationSet>())
            {
                foreach (var rc in a.ElementType.ReferentialConstraints)
                {
                    var dep = SqlGenerator.Table(a.AssociationSetEnds[rc.ToRole.Name].EntitySet);
                    var cols = string.Join(", ", rc.ToProperties.Select(p => SqlGenerator.Q(p.Name)));
                    sb.Append("ALTER TABLE " + dep + " ADD FOREIGN KEY (" + cols + ") REFERENCES "
                        + SqlGenerator.Table(a.AssociationSetEnds[rc.FromRole.Name].EntitySet)
                        + " (" + string.Join(", ", rc.FromProperties.Select(p => SqlGenerator.Q(p.Name))) + ")"
                        + (rc.FromRole.DeleteBehavior == OperationAction.Cascade ? " ON DELETE CASCADE" : "") + ";\n");
                    sb.Append("CREATE INDEX ON " + dep + " (" + cols + ");\n");
                }
            }
            return sb.ToString();
        }

        static string ColumnType(EdmProperty p)
        {
            var name = p.TypeUsage.EdmType.Name;
            if (p.StoreGeneratedPattern == StoreGeneratedPattern.Identity)
            {
                if (name == "int4") return "serial";
                if (name == "int8") return "bigserial";
                if (name == "int2") return "smallserial";
                if (name == "uuid") return "uuid DEFAULT gen_random_uuid()";
            }
            if (name == "varchar" && p.MaxLength.HasValue) return "varchar(" + p.MaxLength + ")";
            if (name == "numeric" && p.Precision.HasValue) return "numeric(" + p.Precision + ", " + (p.Scale ?? 0) + ")";
            return name;
        }
    }
}
