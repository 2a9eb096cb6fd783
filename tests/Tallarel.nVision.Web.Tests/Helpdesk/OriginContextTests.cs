/*
 * Checks OriginContext on one object switched from a user origin to a job with SetJob.
 * CurrentUser, HasRole and IsAuthorized must all follow the switch.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// Commands ask the origin context for the user who issued them and for that user's role.
    /// </summary>
    public class OriginContextTests
    {
        [Fact]
        public void OnlyAUserOrigin_HasACurrentUserAndRoles_AJobHasNeither()
        {
            var agent = new User { Id = 5, UserRoleHd = UserRoleHd.Agent };
            var context = new OriginContext { Origin = new Origin(OriginType.User) { User = agent } };

            Assert.Same(agent, context.CurrentUser());
            // HasRole is true when any one of the listed roles matches the user's role.
            Assert.True(context.HasRole(UserRoleHd.Agent, UserRoleHd.Admin));
            Assert.False(context.HasRole(UserRoleHd.Admin));
            // With no roles given, nothing can match.
            Assert.False(context.HasRole());

            context.SetJob();
            Assert.False(context.IsAuthorized());
            Assert.False(context.HasRole(UserRoleHd.Agent));
            // For a job, CurrentUser throws instead of returning null.
            Assert.Throws<UnauthorizedException>(() => context.CurrentUser());
        }
    }
}
