/*
 * Handles a UserRemoved event by removing the user filter for the event's UserId and committing. A
 * separate global-views handler also reacts to UserRemoved and saves on its own.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.UserFilter
{
    public class RemoveFilterOnUserRemoved : IHandle<UserRemoved>
    {
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;


        public RemoveFilterOnUserRemoved(IFilterService filterService,
                                         IUnitOfWork unitOfWork)
        {
            _filterService = filterService;
            _unitOfWork = unitOfWork;
        }


        public void Handle(UserRemoved domainEvent)
        {
            // Only the id from the event is used. The user record is not loaded.
            _filterService.RemoveUserFilter(domainEvent.UserId);

            _unitOfWork.SaveChanges();
        }
    }
}
