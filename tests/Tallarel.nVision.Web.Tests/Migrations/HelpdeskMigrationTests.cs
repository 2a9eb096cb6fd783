using System.Linq;
using Castle.MicroKernel.Registration;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Model;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DataContext.DataInitializer;
using Tallarel.nVision.Web.DomainCore.CultureContext;
using Tallarel.nVision.Web.DomainCore.Logging;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Migrations
{
    public class HelpdeskMigrationTests
    {
        [Fact]
        public void MigrationsBuildTheSchemaOnAnEmptyDatabaseAndTheInitializerSeedsIt()
        {
            using (var db = new MigrationDb("helpdesk") { SeedInitialData = true })
            {
                new Tallarel.Interoperability.DataContext.MigrationService(MigrationDb.Logs, new Castle.Windsor.WindsorContainer(), db).ApplyPendingMigrations();
                db.Container.Register(
                    Component.For<IRdbmsConfig>().Instance(db),
                    Component.For<ILoggerFactory>().Instance(MigrationDb.Logs),
                    Component.For<RdbmsDataContext>().UsingFactoryMethod(() => new RdbmsDataContext((ICultureContext)null, db, ConnectionOriginType.System)).LifestyleScoped());
                db.Container.RegisterDataInitializer<HelpdeskDbInitializer>();
                var migrations = new MigrationService(MigrationDb.Logs, db.Container, db);

                migrations.ApplyPendingMigrations();

                Assert.Equal(0, migrations.PendingMigrationsCount());
                using (var context = new RdbmsDataContext((ICultureContext)null, db, ConnectionOriginType.System))
                {
                    Assert.Equal("Normal", context.Priorities.Single(p => p.Default).Name);
                    Assert.Equal(5, context.Priorities.Count());
                    Assert.True(context.Categories.Single().Default);
                }
            }
        }

        [Fact]
        public void TheInitialSchemaOfTheFirstMigrationCommandLeavesNothingPending()
        {
            using (var db = new MigrationDb("helpdesk"))
            {
                new Tallarel.Interoperability.DataContext.MigrationService(MigrationDb.Logs, new Castle.Windsor.WindsorContainer(), db).ApplyPendingMigrations();
                var migrations = new MigrationService(MigrationDb.Logs, db.Container, db);

                migrations.CreateInitialDatabaseSchema();
                migrations.ApplyPendingMigrations();

                Assert.Equal(0, migrations.PendingMigrationsCount());
            }
        }
    }
}
