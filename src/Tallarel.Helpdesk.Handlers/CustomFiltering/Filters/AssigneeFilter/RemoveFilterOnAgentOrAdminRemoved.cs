/*
 * When a user is removed, deletes that user's ticket assignee filter through the filter service
 * and saves the unit of work.
 */
namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.AssigneeFilter
{
    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Interface.EventBus;
    using Tallarel.Helpdesk.CustomFiltering.Filters;
    using Tallarel.Helpdesk.Users.DomainEvents;

    public class RemoveFilterOnAgentOrAdminRemoved : IHandle<UserRemoved>
    {
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;

        public RemoveFilterOnAgentOrAdminRemoved(IFilterService filterService, IUnitOfWork unitOfWork)
        {
            this._filterService = filterService;
            this._unitOfWork = unitOfWork;
        }

        public void Handle(UserRemoved domainEvent)
        {
            // The event's UserId is passed as is, with no user lookup, and the save runs whether
            // or not any filter was removed.
            this._filterService.RemoveAssigneeFilter(domainEvent.UserId);
            this._unitOfWork.SaveChanges();
        }
    }
}
