// A small replacement EF6 provider for PostgreSQL, because no EF6 provider for PostgreSQL is served here.
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;

namespace Stubs.PostgresEF
{
    /// <summary>The store types of PostgreSQL that the model uses, and how EDM types map to them.</summary>
    public sealed class PostgresProviderManifest : DbXmlEnabledProviderManifest
    {
        const string Str = "<FacetDescriptions><MaxLength Minimum=\"1\" Maximum=\"1073741823\" DefaultValue=\"1073741823\" Constant=\"false\"/><Unicode DefaultValue=\"true\" Constant=\"true\"/><FixedLength DefaultValue=\"false\" Constant=\"true\"/></FacetDescriptions>";

        /// <summary>
        /// Only these store types are declared. Npgsql's EF6 provider manifest also lists
        /// PostgreSQL types such as date, time and json, which have no entry here.
        /// </summary>
        static readonly string Xml =
            "<ProviderManifest Namespace=\"PostgreSQL\" xmlns=\"http://schemas.microsoft.com/ado/2006/04/edm/providermanifest\"><Types>" +
            "<Type Name=\"bool\" PrimitiveTypeKind=\"Boolean\"/>" +
            "<Type Name=\"int2\" PrimitiveTypeKind=\"Int16\"/>" +
            "<Type Name=\"int4\" PrimitiveTypeKind=\"Int32\"/>" +
            "<Type Name=\"int8\" PrimitiveTypeKind=\"Int64\"/>" +
            "<Type Name=\"float4\" PrimitiveTypeKind=\"Single\"/>" +
            "<Type Name=\"float8\" PrimitiveTypeKind=\"Double\"/>" +
            "<Type Name=\"numeric\" PrimitiveTypeKind=\"Decimal\"><FacetDescriptions>" +
            "<Precision Minimum=\"1\" Maximum=\"1000\" DefaultValue=\"18\" Constant=\"false\"/>" +
            "<Scale Minimum=\"0\" Maximum=\"1000\" DefaultValue=\"2\" Constant=\"false\"/></FacetDescriptions></Type>" +
            "<Type Name=\"varchar\" PrimitiveTypeKind=\"String\"><FacetDescriptions>" +
            "<MaxLength Minimum=\"1\" Maximum=\"10485760\" DefaultValue=\"10485760\" Constant=\"false\"/>" +
            "<Unicode DefaultValue=\"true\" Constant=\"true\"/><FixedLength DefaultValue=\"false\" Constant=\"true\"/></FacetDescriptions></Type>" +
            "<Type Name=\"text\" PrimitiveTypeKind=\"String\">" + Str + "</Type>" +
            "<Type Name=\"timestamp\" PrimitiveTypeKind=\"DateTime\"><FacetDescriptions><Precision Minimum=\"0\" Maximum=\"6\" DefaultValue=\"6\" Constant=\"false\"/></FacetDescriptions></Type>" +
            "<Type Name=\"timestamptz\" PrimitiveTypeKind=\"DateTimeOffset\"><FacetDescriptions><Precision Minimum=\"0\" Maximum=\"6\" DefaultValue=\"6\" Constant=\"false\"/></FacetDescriptions></Type>" +
            "<Type Name=\"interval\" PrimitiveTypeKind=\"Time\"><FacetDescriptions><Precision Minimum=\"0\" Maximum=\"6\" DefaultValue=\"6\" Constant=\"false\"/></FacetDescriptions></Type>" +
            "<Type Name=\"uuid\" PrimitiveTypeKind=\"Guid\"/>" +
            "<Type Name=\"bytea\" PrimitiveTypeKind=\"Binary\"><FacetDescriptions>" +
            "<MaxLength Minimum=\"1\" Maximum=\"1073741823\" DefaultValue=\"1073741823\" Constant=\"false\"/>" +
            "<FixedLength DefaultValue=\"false\" Constant=\"true\"/></FacetDescriptions></Type>" +
            "</Types></ProviderManifest>";

        public PostgresProviderManifest() : base(XmlReader.Create(new StringReader(Xml))) { }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Throws for every request, while Npgsql's EF6 provider returns its store schema
            // definition and mapping from here.
            throw new ProviderIncompatibleException("No store schema information in this provider: " + informationType);
        }

        PrimitiveType Store(string name) { return GetStoreTypes().First(t => t.Name == name); }

        static bool TryFacet(TypeUsage t, string name, out object value)
        {
            Facet f;
            value = null;
            if (!t.Facets.TryGetValue(name, false, out f) || f.IsUnbounded || f.Value == null) return false;
            value = f.Value;
            return true;
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var kind = ((PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
            var edm = PrimitiveType.GetEdmPrimitiveType(kind);
            object a, b;
            switch (kind)
            {
                case PrimitiveTypeKind.String:
                    return TryFacet(storeType, "MaxLength", out a)
                        ? TypeUsage.CreateStringTypeUsage(edm, true, false, (int)a)
                        : TypeUsage.CreateStringTypeUsage(edm, true, false);
                case PrimitiveTypeKind.Decimal:
                    return TryFacet(storeType, "Precision", out a) && TryFacet(storeType, "Scale", out b)
                        ? TypeUsage.CreateDecimalTypeUsage(edm, (byte)a, (byte)b)
                        : TypeUsage.CreateDecimalTypeUsage(edm);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(edm, false);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var p = edmType.EdmType as PrimitiveType;
            if (p == null) throw new NotSupportedException("No store type for " + edmType);
            object a, b;
            switch (p.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    return TryFacet(edmType, "MaxLength", out a)
                        ? TypeUsage.CreateStringTypeUsage(Store("varchar"), true, false, (int)a)
                        : TypeUsage.CreateDefaultTypeUsage(Store("text"));
                case PrimitiveTypeKind.Decimal:
                    return TypeUsage.CreateDecimalTypeUsage(Store("numeric"),
                        TryFacet(edmType, "Precision", out a) ? (byte)a : (byte)18, TryFacet(edmType, "Scale", out b) ? (byte)b : (byte)2);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(Store("bytea"), false);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(Store(SqlGenerator.PgType(p.PrimitiveTypeKind)));
            }
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '~';
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            return argument.Replace("~", "~~").Replace("%", "~%").Replace("_", "~_");
        }

        public override bool SupportsInExpression() { return true; }
    }
}
