/*
 * Removes every global-view copy owned by a removed user, using only the id from the event, then
 * commits. It never loads the user, so it does not depend on the user record still being
 * retrievable.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.GlobalViews
{
    public class RemoveGlobalViewsOnUserRemoved : GlobalViewsHandler, IHandle<UserRemoved>
    {
        public RemoveGlobalViewsOnUserRemoved(IUserService userService,
                                              IViewRepository viewRepository,
                                              IUnitOfWork unitOfWork) : base(userService, viewRepository, unitOfWork)
        {
        }

        public void Handle(UserRemoved domainEvent)
        {
            // The id overload is used directly because the event already supplies it.
            RemoveAllAdminOrAgentGlobalViews(domainEvent.UserId);

            UnitOfWork.SaveChanges();
        }
    }
}
