/*
 * Handles UserAdded for users in the Agent role by adding all global views to the new agent and
 * saving the unit of work.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.GlobalViews;

public class AddGlobalViewsOnAgentAdded : GlobalViewsHandler, IHandle<UserAdded>
{
    public AddGlobalViewsOnAgentAdded(IUserService userService, IViewRepository viewRepository, IUnitOfWork unitOfWork)
        : base(userService, viewRepository, unitOfWork)
    {
    }

    public void Handle(UserAdded domainEvent)
    {
        // A user that cannot be found is skipped quietly; admins are left to the admin handler,
        // which runs the same steps.
        if (UserService.TryGetUser(domainEvent.UserId, out DomainModel.Users.User user) && user.UserRoleHd == UserRoleHd.Agent)
        {
            AddAllGlobalViewsToAdminOrAgent(user);
            UnitOfWork.SaveChanges();
        }
    }
}
