/*
 * On a role change to EndUser, loads the user and removes all of that user's global-view copies
 * through the base helper, then commits. A change to any other role does nothing here, so this
 * handler never adds copies.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.GlobalViews
{
    public class RemoveGlobalViewsOnAdminDegraded : GlobalViewsHandler, IHandle<UserRoleChanged>
    {
        public RemoveGlobalViewsOnAdminDegraded(IUserService userService,
                                                IViewRepository viewRepository,
                                                IUnitOfWork unitOfWork) : base(userService, viewRepository, unitOfWork)
        {
        }

        public void Handle(UserRoleChanged domainEvent)
        {
            // Only a move to EndUser triggers removal. A switch between Admin and Agent keeps the
            // copies.
            if (domainEvent.NewUserRoleHd == UserRoleHd.EndUser)
            {
                // The user is loaded, but the helper overload uses only its Id.
                var degradedUser = UserService.Get(domainEvent.UserId);

                RemoveAllAdminOrAgentGlobalViews(degradedUser);

                UnitOfWork.SaveChanges();
            }
        }
    }
}
