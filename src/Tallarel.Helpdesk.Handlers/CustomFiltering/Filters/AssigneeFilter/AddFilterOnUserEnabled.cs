/*
 * When a user is enabled, creates a ticket assignee filter for that user and saves it. The user
 * must be loadable, must have a non-default helpdesk role, and HasAssignedToAnyTicket must return
 * true. The checks run in that order after the event is confirmed not to be a disabling. Any
 * failed check returns before anything is added or saved.
 */
namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.AssigneeFilter
{
    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Interface.EventBus;
    using Tallarel.Core.Domain.Model.Users.Helpdesk;
    using Tallarel.Helpdesk.CustomFiltering.Filters;
    using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
    using Tallarel.Helpdesk.Tickets.Assignee;
    using Tallarel.Helpdesk.Users;
    using Tallarel.Helpdesk.Users.DomainEvents;

    public class AddFilterOnUserEnabled : IHandle<UserEnableChanged>
    {
        private readonly IAssigneeService _assigneeService;
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;

        public AddFilterOnUserEnabled(IFilterService filterService, IUserService userService, IAssigneeService assigneeService, IUnitOfWork unitOfWork)
        {
            this._filterService = filterService;
            this._userService = userService;
            this._unitOfWork = unitOfWork;
            this._assigneeService = assigneeService;
        }

        public void Handle(UserEnableChanged domainEvent)
        {
            // Disabling events of the same type are left to RemoveFilterOnUserDisabled, which
            // removes the filter instead.
            if (domainEvent.IsDisabled)
            {
                return;
            }

            if (!this._userService.TryGetUser(domainEvent.UserId, out var user))
            {
                return;
            }

            // A UserRoleHd equal to the type's default value gets no filter, even when the user is
            // being enabled.
            if (user.UserRoleHd == default(UserRoleHd))
            {
                return;
            }

            // The filter is built from the loaded user, and the unit of work is saved only on this
            // branch.
            if (this._assigneeService.HasAssignedToAnyTicket(user))
            {
                var filter = new TicketAssigneeFilter(user);
                this._filterService.AddFilter(filter);
                this._unitOfWork.SaveChanges();
            }
        }
    }
}
