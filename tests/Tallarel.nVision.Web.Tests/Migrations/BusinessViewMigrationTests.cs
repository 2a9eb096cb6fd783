/*
 * Builds a BusinessView database from scratch: Interoperability migrations first, then
 * BusinessView's own, on a fresh database preloaded with the nVision public SQL script. The
 * BusinessView MigrationService is resolved from the container. That container must first hold the
 * config, itself, the logger factory and a scoped origin context before the module's Installer
 * runs. Afterwards the test checks the seeded settings, stores two applications sharing one
 * category, and reads them back in a new context.
 */
using System.Data.Entity;
using System.Linq;
using Castle.MicroKernel.Registration;
using Tallarel.BusinessView.DataContext;
using Tallarel.BusinessView.DataContext.CastleWindsor;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.Core.Domain.Model;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Migrations
{
    public class BusinessViewMigrationTests
    {
        [Fact]
        public void MigrationsBuildTheSchemaAfterInteroperabilitySeedTheSettingsAndTheContextStoresAnApplication()
        {
            using (var db = new MigrationDb("businessview", "nvision-public-businessview.sql"))
            {
                // Interoperability goes first on the same container and database, because the
                // BusinessView schema is built after it.
                new Interoperability.DataContext.MigrationService(MigrationDb.Logs, db.Container, db).ApplyPendingMigrations();
                // These registrations supply what the installed components depend on; the origin
                // context is scoped, so one instance exists per container scope.
                db.Container.Register(Component.For<IRdbmsConfig>().Instance(db), Component.For<Castle.Windsor.IWindsorContainer>().Instance(db.Container), Component.For<nVision.Web.DomainCore.Logging.ILoggerFactory>().Instance(MigrationDb.Logs),
                    Component.For<IOriginContext>().ImplementedBy<OriginContext>().LifestyleScoped());
                db.Container.Install(new Installer());
                var migrations = db.Container.Resolve<MigrationService>();

                migrations.ApplyPendingMigrations();

                Assert.Equal(0, migrations.PendingMigrationsCount());
                using (var context = new RdbmsDataContext(db, ConnectionOriginType.System))
                {
                    // Nine settings rows are expected straight from the migrations' seeding,
                    // before the test writes anything.
                    Assert.Equal(9, context.Settings.Count());
                    var office = new Category { Name = "Office" };
                    context.Applications.Add(new Application { FriendlyName = "Word", OriginalFileName = "winword.exe", ProductName = "Word", Company = "Office Inc.", Category = office });
                    context.Applications.Add(new Application { FriendlyName = "Excel", OriginalFileName = "excel.exe", ProductName = "Excel", Company = "Office Inc.", Category = office });
                    context.SaveChanges();
                }
                // A second context, so the reads come from the database rather than from the first
                // context's tracked entities.
                using (var context = new RdbmsDataContext(db, ConnectionOriginType.System))
                {
                    // Include loads each application's category with the query, so its Name is
                    // available on the returned application.
                    Assert.Equal("Office", context.Applications.Include(a => a.Category).Single(a => a.OriginalFileName == "winword.exe").Category.Name);
                    // A GroupBy taking each group's first row (APPLY in the command tree).
                    Assert.Equal(new[] { "Excel" }, context.Applications.Where(a => a.Company == "Office Inc.").GroupBy(a => a.Category.Name)
                        .Select(g => g.OrderBy(a => a.FriendlyName).FirstOrDefault().FriendlyName).ToArray());
                }
            }
        }
    }
}
