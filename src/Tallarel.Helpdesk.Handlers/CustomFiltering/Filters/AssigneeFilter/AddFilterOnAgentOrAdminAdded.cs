/*
 * When a user is added, creates a ticket assignee filter for that user and saves it through the
 * unit of work. The filter is created only if the user can be loaded, has a non-default helpdesk
 * role, and HasAssignedToAnyTicket returns true. Each failed check returns early, so nothing is
 * added or saved in those cases.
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

    public class AddFilterOnAgentOrAdminAdded : IHandle<UserAdded>
    {
        private readonly IAssigneeService _assigneeService;
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;

        public AddFilterOnAgentOrAdminAdded(IFilterService filterService, IUserService userService, IAssigneeService assigneeService, IUnitOfWork unitOfWork)
        {
            this._filterService = filterService;
            this._userService = userService;
            this._unitOfWork = unitOfWork;
            this._assigneeService = assigneeService;
        }

        public void Handle(UserAdded domainEvent)
        {
            // An id that does not resolve to a user ends the handler without error.
            if (!this._userService.TryGetUser(domainEvent.UserId, out var user))
            {
                return;
            }

            // A UserRoleHd equal to the type's default value skips the user entirely.
            if (user.UserRoleHd == default(UserRoleHd))
            {
                return;
            }

            // The filter is added and saved only when this check is true; otherwise the handler
            // finishes without a save.
            if (this._assigneeService.HasAssignedToAnyTicket(user))
            {
                var filter = new TicketAssigneeFilter(user);
                this._filterService.AddFilter(filter);
                this._unitOfWork.SaveChanges();
            }
        }
    }
}
