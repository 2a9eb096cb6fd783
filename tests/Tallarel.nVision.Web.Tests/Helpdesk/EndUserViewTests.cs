/*
 * Builds the end-user view provider from an origin context that carries the signed-in user. It
 * checks that the provider offers exactly three views in a fixed order. The requester and approval
 * conditions must refer to that same User instance, and asking for an agent-only view must throw.
 */
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.CustomFiltering.EndUser;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The fixed ticket views an end user gets, bound to the signed-in user.
    /// </summary>
    public class EndUserViewTests
    {
        [Fact]
        public void EndUser_GetsOwnRequestsWatchedAndAwaitingApprovalViews_AndNoAgentView()
        {
            var endUser = new User { Id = 9, UserRoleHd = UserRoleHd.EndUser };
            // The provider learns who the user is only through this origin.
            var provider = new EndUserViewProvider(new OriginContext { Origin = new Origin(OriginType.User) { User = endUser } });

            var views = provider.GetViews().ToList();

            // Arrays compare by position, so both the set of views and their order are checked.
            Assert.Equal(new[] { ViewType.MyTickets, ViewType.WatchedTickets, ViewType.NeedsMyApproval },
                views.Select(v => v.ViewType).ToArray());
            var requester = Assert.IsType<TicketRequesterViewCondition>(views[0].Conditions.Single());
            // Assert.Same demands the very instance from the origin, not an equal copy.
            Assert.Same(endUser, requester.Argument.Single());
            Assert.Same(endUser, Assert.IsType<ApprovalPathViewCondition>(views[2].Conditions.Single()).Argument.Single());
            // AllTickets is not among this provider's views, so GetViewOfType rejects it.
            Assert.Throws<ArgumentException<ViewType>>(() => provider.GetViewOfType(ViewType.AllTickets));
        }
    }
}
