// Stand-in for EntityFramework6.Npgsql (not served): the Entity Framework 6 provider services for
// PostgreSQL on Npgsql 4.1, registered under the invariant name "Npgsql".
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using NpgsqlTypes;

namespace Npgsql
{
    public sealed class NpgsqlServices : DbProviderServices
    {
        public const string ProviderInvariantName = "Npgsql";

        public static NpgsqlServices Instance { get; } = new NpgsqlServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand();
            var parameters = new System.Collections.Generic.List<NpgsqlParameter>();
            if (commandTree is DbQueryCommandTree query)
            {
                command.CommandText = new SqlGenerator().GenerateQuery(query);
                foreach (var p in query.Parameters)
                    parameters.Add(CreateParameter(p.Key, p.Value, null));
            }
            else if (commandTree is DbModificationCommandTree modification)
            {
                command.CommandText = new DmlSqlGenerator(parameters).Generate(modification);
            }
            else if (commandTree is DbFunctionCommandTree function)
            {
                var f = function.EdmFunction;
                var args = string.Join(", ", System.Linq.Enumerable.Select(function.Parameters, p => "@" + p.Key));
                command.CommandText = "SELECT * FROM " + SqlGenerator.FunctionName(f) + "(" + args + ")";
                foreach (var p in function.Parameters)
                    parameters.Add(CreateParameter(p.Key, p.Value, null));
            }
            else
            {
                throw new NotSupportedException("Command tree " + commandTree.GetType().Name);
            }
            command.Parameters.AddRange(parameters.ToArray());
            return CreateCommandDefinition(command);
        }

        /// <summary>A parameter typed by its model type, so TimeSpan goes as interval and DateTime.MinValue as a timestamp.</summary>
        internal static NpgsqlParameter CreateParameter(string name, TypeUsage type, object value)
        {
            var parameter = new NpgsqlParameter { ParameterName = name, Value = value ?? DBNull.Value };
            var npgsqlType = GetNpgsqlDbType(type);
            if (npgsqlType.HasValue)
                parameter.NpgsqlDbType = npgsqlType.Value;
            parameter.Direction = ParameterDirection.Input;
            return parameter;
        }

        internal static NpgsqlDbType? GetNpgsqlDbType(TypeUsage type)
        {
            var edmType = type?.EdmType is EnumType enumType ? enumType.UnderlyingType : type?.EdmType;
            if (!(edmType is PrimitiveType primitive))
                return null;
            if (primitive.NamespaceName == NpgsqlProviderManifest.StoreNamespace)
            {
                switch (primitive.Name)
                {
                    case "varchar": return NpgsqlDbType.Varchar;
                    case "bpchar": return NpgsqlDbType.Char;
                    case "timestamptz": return NpgsqlDbType.TimestampTz;
                    case "date": return NpgsqlDbType.Date;
                }
            }
            switch (primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Interval;
                case PrimitiveTypeKind.Decimal: return NpgsqlDbType.Numeric;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.Guid: return NpgsqlDbType.Uuid;
                case PrimitiveTypeKind.String: return NpgsqlDbType.Text;
                default: return null;
            }
        }

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
        {
            // An enum goes as its number, as the column stores it.
            if (value is Enum)
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            parameter.Value = value ?? DBNull.Value;
        }

        /// <summary>
        /// The token is always the fixed word PostgreSQL, and the connection is never opened to get
        /// it. The public Npgsql provider reads the server version from the connection and uses
        /// that as the token.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => NpgsqlProviderManifest.Token;

        /// <summary>
        /// The token is ignored, and one shared manifest comes back for any value, including null.
        /// The public provider rejects a null token and builds a manifest for the server version
        /// the token names.
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => NpgsqlProviderManifest.Instance;

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var name = new NpgsqlConnectionStringBuilder(connection.ConnectionString).Database;
            using (var admin = OpenAdminConnection(connection))
            using (var command = new NpgsqlCommand("SELECT count(*) FROM pg_database WHERE datname = @name", admin))
            {
                command.Parameters.AddWithValue("name", name);
                return Convert.ToInt64(command.ExecuteScalar()) > 0;
            }
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var name = new NpgsqlConnectionStringBuilder(connection.ConnectionString).Database;
            using (var admin = OpenAdminConnection(connection))
            using (var command = new NpgsqlCommand("CREATE DATABASE " + SqlGenerator.Quote(name) + " ENCODING 'UTF8'", admin))
                command.ExecuteNonQuery();
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var name = new NpgsqlConnectionStringBuilder(connection.ConnectionString).Database;
            NpgsqlConnection.ClearAllPools();
            using (var admin = OpenAdminConnection(connection))
            using (var command = new NpgsqlCommand("DROP DATABASE IF EXISTS " + SqlGenerator.Quote(name), admin))
                command.ExecuteNonQuery();
        }

        /// <summary>The server's maintenance database "postgres", reached with the same credentials.</summary>
        private static NpgsqlConnection OpenAdminConnection(DbConnection connection)
        {
            var builder = new NpgsqlConnectionStringBuilder(connection.ConnectionString) { Database = "postgres", Pooling = false };
            var admin = new NpgsqlConnection(builder.ConnectionString);
            admin.Open();
            return admin;
        }
    }

    /// <summary>Lets a context be built from a plain Npgsql connection string.</summary>
    public sealed class NpgsqlConnectionFactory : IDbConnectionFactory
    {
        public DbConnection CreateConnection(string nameOrConnectionString) => new NpgsqlConnection(nameOrConnectionString);
    }
}
