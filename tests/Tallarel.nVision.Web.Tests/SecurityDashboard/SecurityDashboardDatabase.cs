using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.IO;
using System.Reflection;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.Tests.Migrations;
using Tallarel.SecurityDashboard.DataContext;

namespace Tallarel.nVision.Web.Tests.SecurityDashboard
{
    /// <summary>
    /// A database of its own on the test server for the dashboard context (whose schema name is
    /// fixed). Entity Framework creates the tables from the context's model (nVision's views as
    /// plain tables), since the module's migration chain leaves NOT NULL columns that the other
    /// widget types' rows leave empty; nVision's own public functions come from the stand-in's SQL.
    /// The database is dropped at the end.
    /// </summary>
    public class SecurityDashboardDatabase : IDisposable
    {
        private readonly MigrationDb _db = new MigrationDb(Config.DefaultSchema);

        public SecurityDashboardDatabase()
        {
            Execute("CREATE EXTENSION IF NOT EXISTS citext");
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

            var sql = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/nVisionServer/sql/nvision-public-securitydashboard.sql");
            Execute(File.ReadAllText(sql));
        }

        public RdbmsDataContext Open() => new RdbmsDataContext(null, _db, ConnectionOriginType.User);

        public void Execute(string sql)
        {
            using (var context = Open())
            {
                context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, sql);
            }
        }

        public void Dispose() => _db.Dispose();
    }
}
