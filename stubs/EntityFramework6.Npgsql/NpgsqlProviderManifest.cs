// Stand-in for EntityFramework6.Npgsql (not served): the provider manifest, i.e. the PostgreSQL store
// types the model and the migrations use and the built-in functions that NpgsqlTextFunctions and
// NpgsqlTypeFunctions map to.
using System;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Text;
using System.Xml;

namespace Npgsql
{
    internal sealed class NpgsqlProviderManifest : DbXmlEnabledProviderManifest
    {
        internal const string StoreNamespace = "Npgsql";
        internal const string Token = "PostgreSQL";

        private static NpgsqlProviderManifest _instance;

        internal static NpgsqlProviderManifest Instance => _instance ?? (_instance = new NpgsqlProviderManifest());

        private NpgsqlProviderManifest() : base(XmlReader.Create(new StringReader(ManifestXml)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var name = storeType.EdmType.Name;
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            switch (name)
            {
                case "varchar":
                case "bpchar":
                    var fixedLength = name == "bpchar";
                    return storeType.Facets.TryGetValue("MaxLength", false, out var length) && !length.IsUnbounded && length.Value != null
                        ? TypeUsage.CreateStringTypeUsage(edm, true, fixedLength, (int)length.Value)
                        : TypeUsage.CreateStringTypeUsage(edm, true, fixedLength);
                case "text":
                    return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "bytea":
                    return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case "numeric":
                    return storeType.Facets.TryGetValue("Precision", false, out var precision) && precision.Value != null
                           && storeType.Facets.TryGetValue("Scale", false, out var scale) && scale.Value != null
                        ? TypeUsage.CreateDecimalTypeUsage(edm, (byte)precision.Value, (byte)scale.Value)
                        : TypeUsage.CreateDecimalTypeUsage(edm);
                case "timestamp":
                case "timestamptz":
                case "interval":
                    return TypeUsage.CreateDefaultTypeUsage(edm);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            switch (kind)
            {
                case PrimitiveTypeKind.String:
                {
                    var isFixed = edmType.Facets.TryGetValue("FixedLength", false, out var f) && f.Value is bool b && b;
                    var hasLength = edmType.Facets.TryGetValue("MaxLength", false, out var length) && !length.IsUnbounded && length.Value != null;
                    if (!hasLength)
                        return TypeUsage.CreateDefaultTypeUsage(StoreTypes["text"]);
                    return TypeUsage.CreateStringTypeUsage(StoreTypes[isFixed ? "bpchar" : "varchar"], true, isFixed, (int)length.Value);
                }
                case PrimitiveTypeKind.Decimal:
                    return edmType.Facets.TryGetValue("Precision", false, out var precision) && precision.Value != null
                           && edmType.Facets.TryGetValue("Scale", false, out var scale) && scale.Value != null
                        ? TypeUsage.CreateDecimalTypeUsage(StoreTypes["numeric"], (byte)precision.Value, (byte)scale.Value)
                        : TypeUsage.CreateDecimalTypeUsage(StoreTypes["numeric"]);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypes[StoreTypeName(kind)]);
            }
        }

        internal static string StoreTypeName(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Binary: return "bytea";
                case PrimitiveTypeKind.Boolean: return "bool";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return "int2";
                case PrimitiveTypeKind.Int32: return "int4";
                case PrimitiveTypeKind.Int64: return "int8";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.DateTimeOffset: return "timestamptz";
                case PrimitiveTypeKind.Time: return "interval";
                case PrimitiveTypeKind.Decimal: return "numeric";
                case PrimitiveTypeKind.Double: return "float8";
                case PrimitiveTypeKind.Single: return "float4";
                case PrimitiveTypeKind.Guid: return "uuid";
                case PrimitiveTypeKind.String: return "text";
                default: throw new NotSupportedException("PostgreSQL has no store type for " + kind);
            }
        }

        private System.Collections.Generic.Dictionary<string, PrimitiveType> _storeTypes;

        private System.Collections.Generic.Dictionary<string, PrimitiveType> StoreTypes
        {
            get
            {
                if (_storeTypes == null)
                {
                    var types = new System.Collections.Generic.Dictionary<string, PrimitiveType>();
                    foreach (var t in GetStoreTypes())
                        types[t.Name] = t;
                    _storeTypes = types;
                }
                return _storeTypes;
            }
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '\\';
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            var builder = new StringBuilder(argument.Length);
            foreach (var c in argument)
            {
                if (c == '\\' || c == '%' || c == '_')
                    builder.Append('\\');
                builder.Append(c);
            }
            return builder.ToString();
        }

        public override bool SupportsInExpression() => true;

        public override bool SupportsIntersectAndUnionAllFlattening() => true;

        /// <summary>
        /// Every information type throws here. The public provider instead answers requests for the
        /// store schema definition and the store schema mapping with readers over XML it carries as
        /// resources.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType)
        {
            // Neither the store schema definition nor its mapping is offered: the model is Code First.
            throw new System.Data.Entity.Core.ProviderIncompatibleException("PostgreSQL provider offers no " + informationType);
        }

        private const string FunctionElement = "<Function Name=\"{0}\" BuiltIn=\"true\"><ReturnType Type=\"{1}\" />{2}</Function>";

        private static string BuiltInFunction(string name, string returns, params string[] parameters)
        {
            var parameterElements = new StringBuilder();
            for (var i = 0; i < parameters.Length; i++)
                parameterElements.AppendFormat("<Parameter Name=\"p{0}\" Type=\"{1}\" Mode=\"In\" />", i, parameters[i]);
            return string.Format(FunctionElement, name, returns, parameterElements);
        }

        private const string Precision = "<FacetDescriptions><Precision Minimum=\"0\" Maximum=\"6\" DefaultValue=\"6\" Constant=\"false\" /></FacetDescriptions></Type>";

        private static readonly string ManifestXml =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<ProviderManifest Namespace=\"" + StoreNamespace + "\" xmlns=\"http://schemas.microsoft.com/ado/2006/04/edm/providermanifest\"><Types>" +
            "<Type Name=\"int2\" PrimitiveTypeKind=\"Int16\" />" +
            "<Type Name=\"int4\" PrimitiveTypeKind=\"Int32\" />" +
            "<Type Name=\"int8\" PrimitiveTypeKind=\"Int64\" />" +
            "<Type Name=\"float4\" PrimitiveTypeKind=\"Single\" />" +
            "<Type Name=\"float8\" PrimitiveTypeKind=\"Double\" />" +
            "<Type Name=\"numeric\" PrimitiveTypeKind=\"Decimal\"><FacetDescriptions>" +
            "<Precision Minimum=\"1\" Maximum=\"79\" DefaultValue=\"18\" Constant=\"false\" /><Scale Minimum=\"0\" Maximum=\"79\" DefaultValue=\"2\" Constant=\"false\" />" +
            "</FacetDescriptions></Type>" +
            "<Type Name=\"bool\" PrimitiveTypeKind=\"Boolean\" />" +
            "<Type Name=\"text\" PrimitiveTypeKind=\"String\"><FacetDescriptions>" +
            "<MaxLength DefaultValue=\"1073741823\" Constant=\"true\" /><Unicode DefaultValue=\"true\" Constant=\"true\" /><FixedLength DefaultValue=\"false\" Constant=\"true\" />" +
            "</FacetDescriptions></Type>" +
            "<Type Name=\"varchar\" PrimitiveTypeKind=\"String\"><FacetDescriptions>" +
            "<MaxLength Minimum=\"1\" Maximum=\"10485760\" DefaultValue=\"10485760\" Constant=\"false\" /><Unicode DefaultValue=\"true\" Constant=\"true\" /><FixedLength DefaultValue=\"false\" Constant=\"true\" />" +
            "</FacetDescriptions></Type>" +
            "<Type Name=\"bpchar\" PrimitiveTypeKind=\"String\"><FacetDescriptions>" +
            "<MaxLength Minimum=\"1\" Maximum=\"10485760\" DefaultValue=\"1\" Constant=\"false\" /><Unicode DefaultValue=\"true\" Constant=\"true\" /><FixedLength DefaultValue=\"true\" Constant=\"true\" />" +
            "</FacetDescriptions></Type>" +
            "<Type Name=\"timestamp\" PrimitiveTypeKind=\"DateTime\">" + Precision +
            "<Type Name=\"timestamptz\" PrimitiveTypeKind=\"DateTimeOffset\">" + Precision +
            "<Type Name=\"interval\" PrimitiveTypeKind=\"Time\">" + Precision +
            "<Type Name=\"uuid\" PrimitiveTypeKind=\"Guid\" />" +
            "<Type Name=\"bytea\" PrimitiveTypeKind=\"Binary\"><FacetDescriptions>" +
            "<MaxLength DefaultValue=\"2147483647\" Constant=\"true\" /><FixedLength DefaultValue=\"false\" Constant=\"true\" />" +
            "</FacetDescriptions></Type>" +
            "</Types><Functions>" +
            BuiltInFunction("to_tsvector", "String", "String", "String") +
            BuiltInFunction("to_tsvector", "String", "String") +
            BuiltInFunction("to_tsquery", "String", "String", "String") +
            BuiltInFunction("to_tsquery", "String", "String") +
            BuiltInFunction("plainto_tsquery", "String", "String", "String") +
            BuiltInFunction("plainto_tsquery", "String", "String") +
            BuiltInFunction("as_tsquery", "String", "String") +
            BuiltInFunction("as_tsvector", "String", "String") +
            BuiltInFunction("match", "Boolean", "String", "String") +
            BuiltInFunction("numnode", "Int32", "String") +
            BuiltInFunction("cast", "String", "String", "String") +
            "</Functions></ProviderManifest>";
    }
}
