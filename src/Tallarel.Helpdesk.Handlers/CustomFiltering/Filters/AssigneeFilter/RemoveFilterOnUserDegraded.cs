/*
 * When a role change is flagged as a degradation, removes the user's ticket assignee filter and
 * saves the unit of work. The user must still be loadable through the user service. An unknown id
 * returns early, leaving any filter in place and skipping the save.
 */
namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.AssigneeFilter
{
    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Interface.EventBus;
    using Tallarel.Helpdesk.CustomFiltering.Filters;
    using Tallarel.Helpdesk.Users;
    using Tallarel.Helpdesk.Users.DomainEvents;

    public class RemoveFilterOnUserDegraded : IHandle<UserRoleChanged>
    {
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;

        public RemoveFilterOnUserDegraded(IFilterService filterService, IUserService userService, IUnitOfWork unitOfWork)
        {
            this._filterService = filterService;
            this._userService = userService;
            this._unitOfWork = unitOfWork;
        }

        public void Handle(UserRoleChanged domainEvent)
        {
            // Promotions and other role changes are ignored here; promotions are handled by
            // AddFilterOnUserPromoted.
            if (!domainEvent.UserDegraded)
            {
                return;
            }

            if (!this._userService.TryGetUser(domainEvent.UserId, out var user))
            {
                return;
            }

            // The id passed is the loaded user's Id rather than the event's UserId.
            this._filterService.RemoveAssigneeFilter(user.Id);
            this._unitOfWork.SaveChanges();
        }
    }
}
