/*
 * Gives all global views to a newly added user whose helpdesk role is Admin, then saves. The Agent
 * role is covered by a separate handler on the same UserAdded event.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.GlobalViews;

public class AddGlobalViewsOnAdminAdded : GlobalViewsHandler, IHandle<UserAdded>
{
    public AddGlobalViewsOnAdminAdded(IUserService userService, IViewRepository viewRepository, IUnitOfWork unitOfWork)
        : base(userService, viewRepository, unitOfWork)
    {
    }

    public void Handle(UserAdded domainEvent)
    {
        // An unknown user id, or any role other than Admin, skips both the view copy and the save.
        if (UserService.TryGetUser(domainEvent.UserId, out DomainModel.Users.User admin) && admin.UserRoleHd == UserRoleHd.Admin)
        {
            AddAllGlobalViewsToAdminOrAgent(admin);
            UnitOfWork.SaveChanges();
        }
    }
}
