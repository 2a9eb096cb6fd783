/*
 * Checks retention deletion end to end: it loads the database cleanup functions, then stores three
 * days of usage for one user. It passes a retention delete request to the handler that drives the
 * activity cleaner and reads back which daily rows remain. The cleaner is given its full set of
 * cleanup strategies, each built over the module's context.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.ActivityRetention;
using Tallarel.BusinessView.ActivityRetention.CleanupEngine;
using Tallarel.BusinessView.DataContext.Migrations;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Handlers.ActivityCleaner;
using Tallarel.BusinessView.Productivity.DomainEvents;
using Tallarel.BusinessView.Utils;
using Tallarel.Core.App.Service.Utils.Log;
using Xunit;

namespace Tallarel.nVision.Web.Tests.BusinessView
{
    /// <summary>
    /// With data retention on, the retention job asks for the activity older than the retention
    /// period to be deleted; the module's database functions delete it.
    /// </summary>
    public class RetentionTests : IClassFixture<BusinessViewDatabase>
    {
        private readonly BusinessViewDatabase _database;

        public RetentionTests(BusinessViewDatabase database)
        {
            _database = database;
        }

        [Fact]
        public void ActivityBeforeTheCutoffDayIsDeleted()
        {
            // The cleaning functions as the module's migrations leave them.
            _database.Execute(CleanUpDbFunctionModyfied.CreateFunction_CleanupActivityRetention_v2);
            // All three functions are created before the module is set up, so the cleanup
            // strategies can call them.
            _database.Execute(FixForCleanerFunctions.CleanActivityByRetentionFunction);
            _database.Execute(IntegrtationRefactor.CleanupTechnicalDataFunction);

            using (var module = new BusinessViewModule(_database, groupId: 50, userIds: new[] { 501 }))
            {
                // Day-level value of now; the usage days below count back from it.
                var today = DateTimeHelper.ConvertDateTimeFromUtcToDay(DateTime.UtcNow);
                var editor = module.Application("editor", ProductivityLevel.Productive, null);
                // Rows at 40, 30 and 10 days back, with durations 600, 700 and 800 telling them
                // apart in the assertion.
                module.Use(today.AddDays(-40), 501, editor, 600);
                module.Use(today.AddDays(-30), 501, editor, 700);
                module.Use(today.AddDays(-10), 501, editor, 800);
                var cleaner = new ActivityCleaner(
                    new ICleanupStrategy[]
                    {
                        new CleanupByDate(module.Context), new CleanupByUser(module.Context, module.Users), new CleanupRetention(module.Context),
                        new CleanupAll(module.Context), new CleanupTechnicalData(module.Context)
                    },
                    new NLogLoggerFactory(), new ActivityAccessLockManager(() => 0));

                // The cutoff is now minus 30 days including the time of day. The 30-day row sits
                // at midnight of that day, slightly earlier, yet is expected to remain. Deletion
                // therefore goes by cutoff day, and only the 40-day row is removed.
                new DeleteUsersActivityDataOnRequested(cleaner, module.Cache)
                    .Handle(new UsersActivityDataDeleteRequest(DateTime.UtcNow.AddDays(-30), new Origin(OriginType.DataRetentionClean)));

                // AsNoTracking makes the durations come from the rows left in the database, not
                // from entities this context still tracks.
                Assert.Equal(new[] { 700, 800 }, module.Context.UserDailyApplicationActivity.AsNoTracking()
                    .Where(a => a.UserId == 501).OrderBy(a => a.StartOfUnit).Select(a => a.Duration).ToArray());
            }
        }
    }
}
