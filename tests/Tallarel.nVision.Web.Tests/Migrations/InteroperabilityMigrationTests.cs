/*
 * Runs the Interoperability migrations alone on an empty database, then saves a user in one
 * context and reads it back by user name in another. This shows that the resulting schema matches
 * the model.
 */
using System.Linq;
using Tallarel.Core.Domain.Model;
using Tallarel.Interoperability.DataContext;
using Tallarel.Interoperability.DomainModel.Users;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Migrations
{
    public class InteroperabilityMigrationTests
    {
        [Fact]
        public void MigrationsBuildTheSchemaOnAnEmptyDatabaseAndTheContextStoresAUser()
        {
            // No nVision SQL scripts are passed, because this module needs none of nVision's
            // public objects.
            using (var db = new MigrationDb("interoperability"))
            {
                var migrations = new MigrationService(MigrationDb.Logs, db.Container, db);

                migrations.ApplyPendingMigrations();

                Assert.Equal(0, migrations.PendingMigrationsCount());
                using (var context = new RdbmsDataContext(db, ConnectionOriginType.System))
                {
                    context.Users.Add(new User { Id = 7, UserName = "jan", FullName = "Jan Kowalski", Email = "jan@example.com" });
                    context.SaveChanges();
                }
                // A fresh context, so the full name is read from the database and not from tracked
                // entities.
                using (var context = new RdbmsDataContext(db, ConnectionOriginType.System))
                    Assert.Equal("Jan Kowalski", context.Users.Single(u => u.UserName == "jan").FullName);
            }
        }
    }
}
