using System;
using System.Data.Entity;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.Tests.Migrations;
using Tallarel.SecurityDashboard.DataContext;

namespace Tallarel.nVision.Web.Tests.SecurityDashboard
{
    /// <summary>
    /// A database of its own on the test server for the dashboard context (whose schema name is
    /// fixed), built as the service builds it: nVision's own public objects from the stand-in's SQL,
    /// then the Interoperability and SecurityDashboard migrations. The database is dropped at the end.
    /// </summary>
    public class SecurityDashboardDatabase : IDisposable
    {
        private readonly MigrationDb _db = new MigrationDb(Config.DefaultSchema, "nvision-public.sql", "nvision-public-securitydashboard.sql");

        public SecurityDashboardDatabase()
        {
            new Interoperability.DataContext.MigrationService(MigrationDb.Logs, _db.Container, _db).ApplyPendingMigrations();
            new MigrationService(MigrationDb.Logs, _db.Container, _db).ApplyPendingMigrations();
        }

        /// <summary>The database settings, as the service reads them for the module.</summary>
        public IRdbmsConfig Settings => _db;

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
