/*
 * Checks the compacting host's daily pass and its user merge against the shared
 * BusinessViewDatabase fixture. Each test builds its own BusinessViewModule with its own group and
 * user ids, feeds raw or stored activity through the real services, and reads the stored rows back
 * with AsNoTracking, so the assertions see what was saved rather than what the context tracks.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.ActivityCompactingHost.Compacting;
using Tallarel.BusinessView.ActivityCompactingHost.Merging;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.Websites;
using Xunit;

namespace Tallarel.nVision.Web.Tests.BusinessView
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;

    /// <summary>
    /// The compacting host's daily pass: raw application activity becomes each user's daily usage
    /// of the application, cut at midnight and added to a day already stored; and the merge of
    /// one user's activity rows into another's.
    /// </summary>
    public class ActivityCompactingTests : IClassFixture<BusinessViewDatabase>
    {
        /// <summary>
        /// A UTC midnight, used as the StartOfUnit of a daily row, so both the raw times and the
        /// expected day boundaries are built from it.
        /// </summary>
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
                // The first batch runs 9:00 for 600 s, 10:00 for 300 s and 23:50 for 1200 s. The
                // last one is cut at midnight: 600 s stay on Day and 600 s go to the next day. The
                // second batch adds 300 s at 12:00 to the stored Day, so Day ends at
                // 600+300+600+300 = 1800 and the next day at 600.
                var notes = module.Application("notes", ProductivityLevel.Productive, null);
                Compact(module, notes, Raw(Day.AddHours(9), 600), Raw(Day.AddHours(10), 300), Raw(Day.AddHours(23).AddMinutes(50), 1200));
                Compact(module, notes, Raw(Day.AddHours(12), 300));

                Assert.Equal(new[] { (Day, 600 + 300 + 600 + 300), (Day.AddDays(1), 600) }, module.Context.UserDailyApplicationActivity
                    .AsNoTracking().Where(a => a.UserId == 601).OrderBy(a => a.StartOfUnit).ToList().Select(a => (a.StartOfUnit, a.Duration)));
            }
        }

        [Fact]
        public void UserMerge_KeepsEachWebsitesRowsApart_WhenBothUsersBrowsedInOneBrowser()
        {
            using (var module = new BusinessViewModule(_database, groupId: 61, userIds: new[] { 611, 612 }))
            {
                var browser = module.Application("browser", ProductivityLevel.Neutral, null);
                // Two distinct sites are used, so a merge that joined rows by application alone
                // would sum 300 and 200 into one row and fail the assertions.
                var sites = new[] { "docs.example", "news.example" }.Select(host => module.Context.Websites.Add(new Website
                    { FriendlyName = host, Host = host, Productivity = ProductivityLevel.Neutral, FirstActivityDetectionDate = Day })).ToArray();
                module.Context.SaveChanges();
                foreach (var (userId, site, seconds) in new[] { (611, sites[0], 300), (612, sites[1], 200) })
                {
                    module.Context.UserDailyWebsiteActivity.Add(new UserDailyWebsiteActivity { UserId = userId, StartOfUnit = Day,
                        FirstActivity = Day.AddHours(9), LastActivity = Day.AddHours(10), Website_Id = site.Id, Duration = seconds, Application_Id = browser.Id });
                    module.Context.UserWebsiteActivityUnits.Add(new UserWebsiteActivityUnit { UserId = userId, StartOfUnit = Day.AddHours(9),
                        Titles = "", Website_Id = site.Id, Duration = seconds, Application_Id = browser.Id });
                }
                module.Context.SaveChanges();

                // SaveChanges on this unit of work saves module.Context, so the merge services'
                // saves land in the same context that the assertions read.
                var unitOfWork = Tallarel.nVision.Web.Tests.Helpdesk.HandlerTests.Fake.Of<Tallarel.Core.Domain.IUnitOfWork>(("SaveChanges", i => module.Context.SaveChanges()));
                new ActivityMergingService(new IActivityMergeProcessingService[]
                {
                    new UserDailyWebsiteActivityUnitsProcessingService(unitOfWork, new UserDailyWebsiteActivityRepository(module.Context, null)),
                    new UserWebsiteActivityUnitsProcessingService(unitOfWork, new UserWebsiteActivityUnitRepository(module.Context, null, null)),
                }).MergeUsers(611, 612);

                // After merging 612 into 611, user 611 holds one daily row and one unit row per
                // site, each with its own duration.
                var expected = new[] { (sites[0].Id, 300), (sites[1].Id, 200) };
                Assert.Equal(expected, module.Context.UserDailyWebsiteActivity.AsNoTracking().Where(a => a.UserId == 611)
                    .OrderBy(a => a.Website_Id).ToList().Select(a => (a.Website_Id, a.Duration)));
                Assert.Equal(expected, module.Context.UserWebsiteActivityUnits.AsNoTracking().Where(a => a.UserId == 611)
                    .OrderBy(a => a.Website_Id).ToList().Select(a => (a.Website_Id, a.Duration)));
            }
        }

        /// <summary>One batch as the compacting host runs it: compacted in a fresh cache, its new days added, then saved.</summary>
        private static void Compact(BusinessViewModule module, Application application, params RawFullApplicationActivity[] activities)
        {
            // A fresh cache per batch means the second batch cannot find Day in memory; it must
            // read the day stored by the first batch and add to it.
            var cache = new ProcessingCache();
            var repository = new UserDailyApplicationActivityRepository(module.Context, cache);
            var daily = new ApplicationDailyCompactingService(repository);
            foreach (var activity in activities)
            {
                daily.ProcessSingle(application, activity);
            }

            // Only rows with Id 0, which the database has not yet numbered, are added here. A day
            // read back from the table already has an Id, so it is left out and its new total is
            // written by the save below.
            repository.AddRange(cache.GetEntities<UserDailyApplicationActivity>().Where(a => a.Id == 0).ToList());
            module.Context.SaveChanges();
        }

        /// <summary>
        /// Every raw row belongs to user 601, the one user of the first test's module.
        /// </summary>
        private static RawFullApplicationActivity Raw(DateTime start, int seconds) =>
            new RawFullApplicationActivity { UserId = 601, StartOf = start, Length = TimeSpan.FromSeconds(seconds) };
    }
}
