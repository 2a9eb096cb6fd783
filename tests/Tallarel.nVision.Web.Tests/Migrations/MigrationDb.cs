/*
 * Provides one throwaway PostgreSQL database per test and serves as its IRdbmsConfig. The
 * constructor creates a uniquely named database on the server given by TALLAREL_TEST_DB or a local
 * default, then runs any named nVision SQL scripts from the repository's stubs folder inside it.
 * ConnectionString points the server settings at that database, and Dispose clears Npgsql's pools
 * before dropping it. Container and SeedInitialData let a test wire and seed a module's migrations
 * against this database.
 */
using System;
using System.IO;
using Castle.Windsor;
using Npgsql;
using Tallarel.Core.App.Service.Utils.Log;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.nVision.Web.Tests.Migrations
{
    /// <summary>
    /// A fresh, empty database per test on the test server, with nVision's own public objects
    /// (stubs/nVisionServer/sql) where a module reads them; dropped at the end.
    /// </summary>
    public class MigrationDb : IRdbmsConfig, IDisposable
    {
        /// <summary>
        /// Used when the environment variable is unset; server commands such as CREATE and DROP
        /// DATABASE connect to this database.
        /// </summary>
        private static readonly NpgsqlConnectionStringBuilder Server = new NpgsqlConnectionStringBuilder(
            Environment.GetEnvironmentVariable("TALLAREL_TEST_DB") ??
            "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test");

        public MigrationDb(string schema, params string[] nVisionSql)
        {
            DefaultSchema = schema;
            // The name is "mig_", then the schema, then the first 8 hex characters of a GUID ("N"
            // format has no hyphens). For example, "helpdesk" gives "mig_helpdesk_" plus 8 hex
            // characters, so separate runs do not collide.
            Database = "mig_" + schema + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // This command goes through the server's configured database, because the new one does
            // not exist yet.
            Execute(Server.ConnectionString, $"CREATE DATABASE \"{Database}\"");
            // Scripts run inside the new database through the instance Execute, read from
            // stubs/nVisionServer/sql under the repository root.
            foreach (var file in nVisionSql)
                Execute(File.ReadAllText(Path.Combine(RepoRoot(), "stubs", "nVisionServer", "sql", file)));
        }

        public static ILoggerFactory Logs { get; } = new NLogLoggerFactory();

        public IWindsorContainer Container { get; } = new WindsorContainer();

        private void Execute(string sql) => Execute(ConnectionString, sql);

        public void Dispose()
        {
            // PostgreSQL refuses to drop a database that still has connections, so idle pooled
            // connections are closed first.
            NpgsqlConnection.ClearAllPools();
            Execute(Server.ConnectionString, $"DROP DATABASE IF EXISTS \"{Database}\"");
        }

        private static void Execute(string connectionString, string sql)
        {
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                // ExecuteNonQuery sends the whole text as one command, so a script file may hold
                // several statements.
                new NpgsqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The same host, port and credentials as the server, with only the database name swapped.
        /// </summary>
        public string ConnectionString => new NpgsqlConnectionStringBuilder(Server.ConnectionString) { Database = Database }.ConnectionString;

        private static string RepoRoot()
        {
            var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test's base directory until a folder contains Enterprise.sln.
            while (!File.Exists(Path.Combine(directory.FullName, "Enterprise.sln")))
                directory = directory.Parent;
            return directory.FullName;
        }

        public string Database { get; }
        public string DefaultSchema { get; }
        public string Host => Server.Host;
        public TimeSpan MigrationTimeout => TimeSpan.FromMinutes(5);
        public string Password => Server.Password;
        public int Port => Server.Port;
        public TimeSpan RawCommandTimeout => TimeSpan.FromMinutes(1);
        public bool SeedAutomationData => false;
        /// <summary>
        /// Settable so that a test can turn on the module's initial data seeding during migration.
        /// </summary>
        public bool SeedInitialData { get; set; }
        public string UserName => Server.Username;
        public TimeSpan DbCommandTimeout => TimeSpan.FromSeconds(60);
        public int DbConnectionTimeout => 15;
        public int DbConnectionLifetime => 60;
        public int DbPoolMaxSize => 10;
        public int DbPoolMinSize => 0;
        public TimeSpan CourierCommandTimeout => DbCommandTimeout;
        public int CourierConnectionTimeout => 15;
        public int CourierConnectionLifetime => 60;
        public int CourierPoolMaxSize => 2;
        public int CourierPoolMinSize => 0;
        public TimeSpan BackgroundCommandTimeout => DbCommandTimeout;
        public int BackgroundConnectionTimeout => 15;
        public int BackgroundConnectionLifetime => 60;
        public int BackgroundPoolMaxSize => 10;
        public int BackgroundPoolMinSize => 0;
    }
}
