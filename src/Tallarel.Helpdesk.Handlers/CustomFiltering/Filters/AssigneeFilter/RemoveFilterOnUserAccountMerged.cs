/*
 * When one user account is merged into another, removes the ticket assignee filter of the merged
 * user and saves the unit of work.
 */
namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.AssigneeFilter
{
    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Interface.EventBus;
    using Tallarel.Helpdesk.CustomFiltering.Filters;
    using Tallarel.Helpdesk.Users.DomainEvents;

    public class RemoveFilterOnUserAccountMerged : IHandle<UserAccountMerged>
    {
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;

        public RemoveFilterOnUserAccountMerged(IFilterService filterService, IUnitOfWork unitOfWork)
        {
            this._filterService = filterService;
            this._unitOfWork = unitOfWork;
        }

        public void Handle(UserAccountMerged domainEvent)
        {
            // MergedUserId is used directly, with no lookup, so no check is made on whether that
            // user can still be loaded.
            this._filterService.RemoveAssigneeFilter(domainEvent.MergedUserId);
            this._unitOfWork.SaveChanges();
        }
    }
}
