/*
 * Runs the activity exception service on a database that the test class shares: a second exception
 * for one group and application is refused, and a modify call leaves only the listed groups.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.Exceptions;
using Xunit;

namespace Tallarel.nVision.Web.Tests.BusinessView
{
    /// <summary>
    /// A group's exceptions for an application: one per group, a change replaces the whole set,
    /// and the user sees those of the groups they belong to.
    /// </summary>
    public class ActivityExceptionTests : IClassFixture<BusinessViewDatabase>
    {
        private readonly BusinessViewDatabase _database;

        public ActivityExceptionTests(BusinessViewDatabase database)
        {
            _database = database;
        }

        [Fact]
        public void AnApplicationHasOneExceptionPerGroupAndAChangeReplacesThem()
        {
            // Group 70 holds user 701, who is also the user the module's requests come from.
            using (var module = new BusinessViewModule(_database, groupId: 70, userIds: new[] { 701 }))
            {
                // Group 71 has no members, so moving the exception to it takes it out of user
                // 701's list.
                module.Context.UserGroups.Add(new UserGroup { Id = 71, Name = "group 71" });
                var chat = module.Application("chat", ProductivityLevel.UnProductive, null);
                module.Exceptions.AddApplicationActivityException(70, chat.Id);
                // The save comes before the second add, so the first exception is already stored
                // when the duplicate is tried.
                module.Context.SaveChanges();

                Assert.Throws<ArgumentException<ActivityException>>(() => module.Exceptions.AddApplicationActivityException(70, chat.Id));
                Assert.Equal(new[] { 70 }, module.Exceptions.GetAllExceptionsForUser(701).Select(e => e.GroupId).ToArray());

                // The 71 given twice is expected to leave one row, and group 70's exception is
                // expected to go.
                module.Exceptions.ModifyApplicationActivityException(new List<int> { 71, 71 }, chat.Id);
                module.Context.SaveChanges();

                // This reads the context directly rather than through the service, so it shows
                // exactly the rows stored for chat.
                Assert.Equal(new[] { 71 }, module.Context.ActivityExceptions.OfType<ApplicationActivityException>()
                    .Where(e => e.ApplicationId == chat.Id).Select(e => e.GroupId).ToArray());
                Assert.Empty(module.Exceptions.GetAllExceptionsForUser(701));
            }
        }
    }
}
