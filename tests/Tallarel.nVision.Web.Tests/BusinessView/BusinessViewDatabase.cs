using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Reflection;
using Npgsql;
using Tallarel.BusinessView.DataContext;

namespace Tallarel.nVision.Web.Tests.BusinessView
{
    /// <summary>
    /// A database of its own for the business view context (whose schema name is fixed). The
    /// module's migration chain is not whole yet, so Entity Framework creates the tables from the
    /// context's model; the database is dropped at the end.
    /// </summary>
    public class BusinessViewDatabase : IDisposable
    {
        public BusinessViewDatabase()
        {
            var builder = new NpgsqlConnectionStringBuilder(
                Environment.GetEnvironmentVariable("TALLAREL_TEST_DB")
                ?? "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test")
            {
                Database = "nvision_test_bv_" + Guid.NewGuid().ToString("N").Substring(0, 8)
            };
            ConnectionString = builder.ConnectionString;

            // The database gets the extension the model's generated keys call, then the tables the
            // way Entity Framework creates a new database: one automatic migration of the model.
            ExecuteOnServer($"CREATE DATABASE \"{builder.Database}\"");
            Execute("CREATE EXTENSION IF NOT EXISTS \"uuid-ossp\"");
            using (var context = Open())
            {
                var configuration = new DbMigrationsConfiguration
                {
                    ContextType = typeof(Context),
                    AutomaticMigrationsEnabled = true,
                    MigrationsAssembly = typeof(Context).Assembly,
                    MigrationsNamespace = typeof(Context).Namespace,
                    TargetDatabase = new DbConnectionInfo(ConnectionString, "Npgsql")
                };
                var existenceState = typeof(DbContext).Assembly.GetType("System.Data.Entity.Internal.DatabaseExistenceState");
                var createMigrator = typeof(DbMigrator).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new[] { typeof(DbMigrationsConfiguration), typeof(DbContext), existenceState, typeof(bool) }, null);
                var migrator = (DbMigrator)createMigrator.Invoke(new object[] { configuration, context, Enum.Parse(existenceState, "Exists"), true });
                migrator.Update();
            }
        }

        public string ConnectionString { get; }

        public RdbmsDataContext Open() => new Context(new NpgsqlConnection(ConnectionString));

        /// <summary>Runs SQL the module's migrations hold, such as its database functions.</summary>
        public void Execute(string sql)
        {
            using (var context = Open())
            {
                context.Database.ExecuteSqlCommand(sql);
            }
        }

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            ExecuteOnServer($"DROP DATABASE IF EXISTS \"{new NpgsqlConnectionStringBuilder(ConnectionString).Database}\"");
        }

        private void ExecuteOnServer(string sql)
        {
            var builder = new NpgsqlConnectionStringBuilder(ConnectionString) { Database = "postgres", Pooling = false };
            using (var connection = new NpgsqlConnection(builder.ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The module's context, declared here so that creating the database takes the model
        /// rather than the module's migrations.
        /// </summary>
        private class Context : RdbmsDataContext
        {
#pragma warning disable CS0618 // the context's constructor over a connection is meant for tests
            public Context(DbConnection connection) : base(connection)
#pragma warning restore CS0618
            {
            }
        }
    }
}
