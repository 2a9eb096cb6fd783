using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.DataContext;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.Core.Domain.Model;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Migrations
{
    public class BusinessViewMigrationTests
    {
        [Fact]
        public void MigrationsBuildTheSchemaAfterInteroperabilityAndTheContextStoresAnApplication()
        {
            using (var db = new MigrationDb("businessview", "nvision-public-businessview.sql"))
            {
                new Interoperability.DataContext.MigrationService(MigrationDb.Logs, db.Container, db).ApplyPendingMigrations();
                var migrations = new MigrationService(MigrationDb.Logs, db.Container, db);

                migrations.ApplyPendingMigrations();

                Assert.Equal(0, migrations.PendingMigrationsCount());
                using (var context = new RdbmsDataContext(db, ConnectionOriginType.System))
                {
                    context.Applications.Add(new Application { FriendlyName = "Word", OriginalFileName = "winword.exe", ProductName = "Word", Company = "Office Inc.", Category = new Category { Name = "Office" } });
                    context.SaveChanges();
                }
                using (var context = new RdbmsDataContext(db, ConnectionOriginType.System))
                    Assert.Equal("Office", context.Applications.Include(a => a.Category).Single(a => a.OriginalFileName == "winword.exe").Category.Name);
            }
        }
    }
}
