/*
 * When a user is disabled, removes that user's ticket assignee filter and saves the unit of work.
 * Events reporting an enabled user return at once. So does an id that the user service cannot
 * resolve, in which case any existing filter stays in place and no save happens.
 */
namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.AssigneeFilter
{
    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Interface.EventBus;
    using Tallarel.Helpdesk.CustomFiltering.Filters;
    using Tallarel.Helpdesk.Users;
    using Tallarel.Helpdesk.Users.DomainEvents;

    public class RemoveFilterOnUserDisabled : IHandle<UserEnableChanged>
    {
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;

        public RemoveFilterOnUserDisabled(IFilterService filterService, IUserService userService, IUnitOfWork unitOfWork)
        {
            this._filterService = filterService;
            this._userService = userService;
            this._unitOfWork = unitOfWork;
        }

        public void Handle(UserEnableChanged domainEvent)
        {
            // Enabling events are left to AddFilterOnUserEnabled, which adds the filter instead.
            if (domainEvent.IsEnabled)
            {
                return;
            }

            if (!this._userService.TryGetUser(domainEvent.UserId, out var user))
            {
                return;
            }

            // The filter is removed by the loaded user's Id, and the save follows immediately.
            this._filterService.RemoveAssigneeFilter(user.Id);
            this._unitOfWork.SaveChanges();
        }
    }
}
