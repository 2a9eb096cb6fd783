using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.GlobalViews;

/// <summary>
/// Gives all global views to a user promoted from the EndUser role to staff.
/// </summary>
public class AddGlobalViewsOnUserPromoted : GlobalViewsHandler, IHandle<UserRoleChanged>
{
    public AddGlobalViewsOnUserPromoted(IUserService userService, IViewRepository viewRepository, IUnitOfWork unitOfWork)
        : base(userService, viewRepository, unitOfWork)
    {
    }

    public void Handle(UserRoleChanged domainEvent)
    {
        // Changes between staff roles already have global views, so only a change from EndUser
        // proceeds.
        if (domainEvent.OldUserRoleHd != UserRoleHd.EndUser)
        {
            return;
        }

        // Get is used rather than TryGetUser, so a missing user is not skipped quietly here.
        DomainModel.Users.User agentOrAdmin = UserService.Get(domainEvent.UserId);
        AddAllGlobalViewsToAdminOrAgent(agentOrAdmin);
        UnitOfWork.SaveChanges();
    }
}
