using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.IO;
using System.Reflection;
using Npgsql;
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Model;
using Tallarel.SecurityDashboard.DataContext;

namespace Tallarel.nVision.Web.Tests.SecurityDashboard
{
    /// <summary>
    /// A database of its own on the test server for the dashboard context (whose schema name is
    /// fixed). The module's migration chain is not whole yet, so Entity Framework creates the tables
    /// from the context's model (nVision's views as plain tables); nVision's own public functions
    /// come from the stand-in's SQL. The database is dropped at the end.
    /// </summary>
    public class SecurityDashboardDatabase : IDisposable
    {
        private static readonly NpgsqlConnectionStringBuilder Server = new NpgsqlConnectionStringBuilder(
            Environment.GetEnvironmentVariable("TALLAREL_TEST_DB")
            ?? "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test");

        public SecurityDashboardDatabase()
        {
            Config = new TestRdbmsConfig("nvision_test_sd_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Execute(Server.Database, $"CREATE DATABASE \"{Config.Database}\"");
            Execute(Config.Database, "CREATE EXTENSION IF NOT EXISTS citext");
            using (var context = Open())
            {
                var configuration = new DbMigrationsConfiguration
                {
                    ContextType = typeof(RdbmsDataContext),
                    AutomaticMigrationsEnabled = true,
                    MigrationsAssembly = typeof(RdbmsDataContext).Assembly,
                    MigrationsNamespace = typeof(RdbmsDataContext).Namespace,
                    TargetDatabase = new DbConnectionInfo(context.Database.Connection.ConnectionString, "Npgsql")
                };
                var existenceState = typeof(DbContext).Assembly.GetType("System.Data.Entity.Internal.DatabaseExistenceState");
                var createMigrator = typeof(DbMigrator).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new[] { typeof(DbMigrationsConfiguration), typeof(DbContext), existenceState, typeof(bool) }, null);
                ((DbMigrator)createMigrator.Invoke(new object[] { configuration, context, Enum.Parse(existenceState, "Exists"), true })).Update();
            }

            Execute(Config.Database, File.ReadAllText(RepositoryFile("stubs/nVisionServer/sql/nvision-public-securitydashboard.sql")));
        }

        public TestRdbmsConfig Config { get; }

        public RdbmsDataContext Open() => new RdbmsDataContext(null, Config, ConnectionOriginType.User);

        public void Execute(string sql) => Execute(Config.Database, sql);

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            Execute(Server.Database, $"DROP DATABASE IF EXISTS \"{Config.Database}\"");
        }

        private static void Execute(string database, string sql)
        {
            var builder = new NpgsqlConnectionStringBuilder(Server.ConnectionString) { Database = database, Pooling = false };
            using (var connection = new NpgsqlConnection(builder.ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static string RepositoryFile(string path)
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var candidate = Path.Combine(dir.FullName, path);
                if (File.Exists(candidate))
                    return candidate;
            }

            throw new FileNotFoundException(path);
        }

        public class TestRdbmsConfig : IRdbmsConfig
        {
            public TestRdbmsConfig(string database)
            {
                Database = database;
            }

            public string Database { get; }
            public string DefaultSchema => Tallarel.SecurityDashboard.DataContext.Config.DefaultSchema;
            public string Host => Server.Host;
            public TimeSpan MigrationTimeout => TimeSpan.FromMinutes(5);
            public string Password => Server.Password;
            public int Port => Server.Port;
            public TimeSpan RawCommandTimeout => TimeSpan.FromMinutes(1);
            public bool SeedAutomationData => false;
            public bool SeedInitialData => false;
            public string UserName => Server.Username;
            public TimeSpan DbCommandTimeout => TimeSpan.FromSeconds(30);
            public int DbConnectionTimeout => 15;
            public int DbConnectionLifetime => 60;
            public int DbPoolMaxSize => 10;
            public int DbPoolMinSize => 0;
            public TimeSpan CourierCommandTimeout => TimeSpan.FromSeconds(30);
            public int CourierConnectionTimeout => 15;
            public int CourierConnectionLifetime => 60;
            public int CourierPoolMaxSize => 10;
            public int CourierPoolMinSize => 0;
            public TimeSpan BackgroundCommandTimeout => TimeSpan.FromSeconds(30);
            public int BackgroundConnectionTimeout => 15;
            public int BackgroundConnectionLifetime => 60;
            public int BackgroundPoolMaxSize => 10;
            public int BackgroundPoolMinSize => 0;
        }
    }
}
