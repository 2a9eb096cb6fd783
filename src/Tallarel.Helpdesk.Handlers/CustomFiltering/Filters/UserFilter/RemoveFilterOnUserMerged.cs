/*
 * Handles a UserAccountMerged event by removing the user filter for the event's UserId, then
 * commits the change.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.UserFilter
{
    public class RemoveFilterOnUserMerged : IHandle<UserAccountMerged>
    {
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;


        public RemoveFilterOnUserMerged(IFilterService filterService,
                                        IUnitOfWork unitOfWork)
        {
            _filterService = filterService;
            _unitOfWork = unitOfWork;
        }


        public void Handle(UserAccountMerged domainEvent)
        {
            // This is the same RemoveUserFilter call the user-removed handler makes, so a merge
            // affects filters exactly as a removal does.
            _filterService.RemoveUserFilter(domainEvent.UserId);

            _unitOfWork.SaveChanges();
        }
    }
}
