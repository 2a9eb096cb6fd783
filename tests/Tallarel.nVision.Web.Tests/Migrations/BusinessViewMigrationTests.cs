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
                new Interoperability.DataContext.MigrationService(MigrationDb.Logs, db.Container, db).ApplyPendingMigrations();
                db.Container.Register(Component.For<IRdbmsConfig>().Instance(db), Component.For<Castle.Windsor.IWindsorContainer>().Instance(db.Container), Component.For<nVision.Web.DomainCore.Logging.ILoggerFactory>().Instance(MigrationDb.Logs),
                    Component.For<IOriginContext>().ImplementedBy<OriginContext>().LifestyleScoped());
                db.Container.Install(new Installer());
                var migrations = db.Container.Resolve<MigrationService>();

                migrations.ApplyPendingMigrations();

                Assert.Equal(0, migrations.PendingMigrationsCount());
                using (var context = new RdbmsDataContext(db, ConnectionOriginType.System))
                {
                    Assert.Equal(9, context.Settings.Count());
                    context.Applications.Add(new Application { FriendlyName = "Word", OriginalFileName = "winword.exe", ProductName = "Word", Company = "Office Inc.", Category = new Category { Name = "Office" } });
                    context.SaveChanges();
                }
                using (var context = new RdbmsDataContext(db, ConnectionOriginType.System))
                    Assert.Equal("Office", context.Applications.Include(a => a.Category).Single(a => a.OriginalFileName == "winword.exe").Category.Name);
            }
        }
    }
}
