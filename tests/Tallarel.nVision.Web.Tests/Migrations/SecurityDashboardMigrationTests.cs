using System.Linq;
using Tallarel.Core.Domain.Model;
using Tallarel.SecurityDashboard.DataContext;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Migrations
{
    public class SecurityDashboardMigrationTests
    {
        [Fact]
        public void MigrationsBuildTheSchemaAfterInteroperabilityAndTheContextStoresADashboard()
        {
            using (var db = new MigrationDb("securitydashboard", "nvision-public-securitydashboard.sql"))
            {
                new Interoperability.DataContext.MigrationService(MigrationDb.Logs, db.Container, db).ApplyPendingMigrations();
                var migrations = new MigrationService(MigrationDb.Logs, db.Container, db);

                migrations.ApplyPendingMigrations();

                Assert.Equal(0, migrations.PendingMigrationsCount());
                using (var context = new RdbmsDataContext(null, db, ConnectionOriginType.System))
                {
                    context.Dashboards.Add(new Dashboard("Network") { ShareLink = "network" });
                    context.SaveChanges();
                }
                using (var context = new RdbmsDataContext(null, db, ConnectionOriginType.System))
                    Assert.Equal(3, context.Dashboards.Single(d => d.Name == "Network").GridColumns);
            }
        }
    }
}
