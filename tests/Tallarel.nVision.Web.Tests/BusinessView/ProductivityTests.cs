/*
 * Seeds one day of application usage per test through a BusinessViewModule and checks the figures
 * the group and user productivity services compute from it. The tests cover how a group's time
 * splits over categories and how a group's application exception turns unproductive time into
 * productive time. They also check that no activity yields an index of zero. The tests share one
 * database fixture, and within this class each uses its own group and user ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Productivity;
using Xunit;

namespace Tallarel.nVision.Web.Tests.BusinessView
{
    /// <summary>
    /// The productivity figures the business view reports for users and groups, computed from the
    /// daily application usage the compacting stores.
    /// </summary>
    public class ProductivityTests : IClassFixture<BusinessViewDatabase>
    {
        /// <summary>
        /// A UTC midnight used as both start and end of every queried range, so each query spans
        /// that single day.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);
        private readonly BusinessViewDatabase _database;

        public ProductivityTests(BusinessViewDatabase database)
        {
            _database = database;
        }

        [Fact]
        public async Task GroupTimeIsSharedOutByCategory()
        {
            using (var module = new BusinessViewModule(_database, groupId: 10, userIds: new[] { 101, 102 }))
            {
                var office = module.Category("Office");
                // Office gets 3600 + 1200 = 4800 over two users, and the uncategorised game gets
                // 1200, for a total of 6000.
                module.Use(Day, 101, module.Application("word", ProductivityLevel.Productive, office), 3600);
                module.Use(Day, 102, module.Application("excel", ProductivityLevel.Neutral, office), 1200);
                module.Use(Day, 101, module.Application("game", ProductivityLevel.UnProductive, null), 1200);

                var usage = (await module.GroupProductivity.GetCategoriesUsageForGroup(10, Day, Day)).ToList();

                // The larger share is expected first; the game's null category shows up as a null
                // name.
                Assert.Equal(new[] { "Office", null }, usage.Select(u => u.CategoryUsage.Category?.Name));
                Assert.Equal(new[] { 4800, 1200 }, usage.Select(u => u.CategoryUsage.Duration));
                // Each ratio is the category's share of the total: 4800 / 6000 = 0.8 and 1200 /
                // 6000 = 0.2.
                Assert.Equal(new[] { 0.8, 0.2 }, usage.Select(u => u.Ratio));
            }
        }

        [Fact]
        public async Task AGroupExceptionMakesAnApplicationProductiveForItsMembers()
        {
            using (var module = new BusinessViewModule(_database, groupId: 20, userIds: new[] { 201 }))
            {
                module.Use(Day, 201, module.Application("editor", ProductivityLevel.Productive, null), 3600);
                var chat = module.Application("chat", ProductivityLevel.UnProductive, null);
                module.Use(Day, 201, chat, 1200);

                var before = (await module.Core.GetUsersProductivityDataInDateRange("u201", new List<int> { 201 }, Day, Day)).Single();
                // The exception is added for group 20 and saved between the two reads, so only the
                // after figures see it.
                module.Exceptions.AddApplicationActivityException(20, chat.Id);
                module.Context.SaveChanges();
                var after = (await module.Core.GetUsersProductivityDataInDateRange("u201", new List<int> { 201 }, Day, Day)).Single();

                // Before: 3600 productive and 1200 unproductive, index 3600 / (3600 + 1200) =
                // 0.75. After: the chat time counts as productive, giving 4800 and 0, index 1.0.
                Assert.Equal((3600, 1200, 0.75), (before.ProductiveTime, before.UnProductiveTime, before.ProductivityIndex));
                Assert.Equal((4800, 0, 1.0), (after.ProductiveTime, after.UnProductiveTime, after.ProductivityIndex));
                Assert.Equal(4800, after.ActivityTime);
            }
        }

        [Fact]
        public async Task AGroupOrSubordinatesWithoutActivityTimeHaveAProductivityIndexOfZero()
        {
            using (var module = new BusinessViewModule(_database, groupId: 30, userIds: new[] { 301, 302 }))
            {
                // Makes 302 a subordinate of 301 so the subordinate summary for 301 covers 302's
                // usage.
                module.Context.Users.Find(301).AllSubordinates = new List<UserUserSubordinate> { new UserUserSubordinate { UserId = 301, SubordinateId = 302 } };
                // Usage of length 0, so activity time stays at zero for both summaries.
                module.Use(Day, 302, module.Application("idle", ProductivityLevel.Productive, null), 0);

                var group = await module.GroupProductivity.GetUserGroupProductivitySummary(30, new List<int> { 302 }, Day, Day);
                var subordinates = await new UserSubordinatesProductivityService(module.Users, module.Core).GetSubordinatesProductivitySummary(301, Day, Day);

                // With activity time 0 the index is expected to be 0.0, where a ratio over
                // activity time would divide by zero.
                Assert.Equal((0, 0.0), (group.ActivityTime, group.ProductivityIndex));
                Assert.Equal((0, 0.0), (subordinates.ActivityTime, subordinates.ProductivityIndex));
            }
        }
    }
}
