using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.ActivityCompactingHost.Compacting;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Xunit;

namespace Tallarel.nVision.Web.Tests.BusinessView
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;

    /// <summary>
    /// The compacting host's daily pass: raw application activity becomes each user's daily usage
    /// of the application, cut at midnight and added to a day already stored.
    /// </summary>
    public class ActivityCompactingTests : IClassFixture<BusinessViewDatabase>
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);
        private readonly BusinessViewDatabase _database;

        public ActivityCompactingTests(BusinessViewDatabase database)
        {
            _database = database;
        }

        [Fact]
        public void ActivityIsSummedPerDaySplitAtMidnightAndMergedIntoTheStoredDay()
        {
            using (var module = new BusinessViewModule(_database, groupId: 60, userIds: new[] { 601 }))
            {
                var notes = module.Application("notes", ProductivityLevel.Productive, null);
                // The 23:50 activity lasts 1200 s and crosses midnight. 600 s stay on Day, and the
                // other 600 s start the next day.
                Compact(module, notes, Raw(Day.AddHours(9), 600), Raw(Day.AddHours(10), 300), Raw(Day.AddHours(23).AddMinutes(50), 1200));
                // This runs as a second batch with a fresh cache, so its 300 s must be added to
                // the Day row already saved, not to a new row.
                Compact(module, notes, Raw(Day.AddHours(12), 300));

                // Day: 600 + 300 + 600 before midnight + 300 from the second batch = 1800 s. The
                // next day keeps the remaining 600 s.
                Assert.Equal(new[] { (Day, 600 + 300 + 600 + 300), (Day.AddDays(1), 600) }, module.Context.UserDailyApplicationActivity
                    .AsNoTracking().Where(a => a.UserId == 601).OrderBy(a => a.StartOfUnit).ToList().Select(a => (a.StartOfUnit, a.Duration)));
            }
        }

        /// <summary>One batch as the compacting host runs it: compacted in a fresh cache, its new days added, then saved.</summary>
        private static void Compact(BusinessViewModule module, Application application, params RawFullApplicationActivity[] activities)
        {
            // A new cache per batch means nothing carries over in memory between calls; a later
            // batch sees earlier days only through the database.
            var cache = new ProcessingCache();
            var repository = new UserDailyApplicationActivityRepository(module.Context, cache);
            var daily = new ApplicationDailyCompactingService(repository);
            foreach (var activity in activities)
            {
                daily.ProcessSingle(application, activity);
            }

            // Only days never saved (Id 0) are added; a day that came from the database already
            // has its Id.
            repository.AddRange(cache.GetEntities<UserDailyApplicationActivity>().Where(a => a.Id == 0).ToList());
            module.Context.SaveChanges();
        }

        private static RawFullApplicationActivity Raw(DateTime start, int seconds) =>
            new RawFullApplicationActivity { UserId = 601, StartOf = start, Length = TimeSpan.FromSeconds(seconds) };
    }
}
