/*
 * When a user's role change is flagged as a promotion, creates a ticket assignee filter for that
 * user and saves it. The filter is added only if the user can be loaded and HasAssignedToAnyTicket
 * returns true. Unlike the handlers for added and enabled users, no UserRoleHd check is made here.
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

    public class AddFilterOnUserPromoted : IHandle<UserRoleChanged>
    {
        private readonly IAssigneeService _assigneeService;
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;

        public AddFilterOnUserPromoted(IFilterService filterService, IUserService userService, IAssigneeService assigneeService, IUnitOfWork unitOfWork)
        {
            this._filterService = filterService;
            this._userService = userService;
            this._unitOfWork = unitOfWork;
            this._assigneeService = assigneeService;
        }

        public void Handle(UserRoleChanged domainEvent)
        {
            // Role changes that are not promotions, including degradations handled by
            // RemoveFilterOnUserDegraded, are ignored.
            if (!domainEvent.UserPromoted)
            {
                return;
            }

            if (!this._userService.TryGetUser(domainEvent.UserId, out var user))
            {
                return;
            }

            // Without this condition no filter is created and no save happens.
            if (this._assigneeService.HasAssignedToAnyTicket(user))
            {
                this._filterService.AddFilter(new TicketAssigneeFilter(user));
                this._unitOfWork.SaveChanges();
            }
        }
    }
}
