/*
 * Picks an assignee for an unassigned ticket that is not closed, once creation automations have
 * finished. Handle looks up the active, non-deleted assignment rules that match the ticket's
 * department, category and the requester's user groups. It narrows the users named in those rules
 * to enabled, activated Admins and Agents, and asks GetLeastBusyUser for one of them. With no
 * candidate it raises TicketAssignementFailed. Otherwise it sets the origin context from that
 * user's rule, writes the assignee, raises TicketAssignementSuccessful and saves. A filter for the
 * chosen user may then be added and saved in a second unit-of-work call.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Tickets;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.Helpdesk.TicketAssignments.DomainEvents;
using Tallarel.Helpdesk.TicketAssignments.Filters;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Assignee;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    using TicketAssignment = Tallarel.Helpdesk.DomainModel.TicketAssignments.TicketAssignment;

    public partial class RunTicketAssignmentOnAutomationOnCreateFinished : IHandle<AutomationOnCreateFinished>
    {
        private readonly IAssigneeService _assigneeService;
        private readonly IEventBus _eventBus;
        private readonly IFilterService _filterService;
        private readonly ILocalUserRepository _localUserRepository;
        private readonly TicketAssignmentContextProvider _ticketAssignmentContextProvider;
        private readonly ITicketAssignmentRepository _ticketAssignmentRepository;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;
        private readonly ITicketAccessValidateService _ticketAccessValidateService;
        public RunTicketAssignmentOnAutomationOnCreateFinished(
            IUnitOfWork unitOfWork,
            ITicketAssignmentRepository ticketAssignmentRepository,
            IUserService userService,
            ITicketRepository ticketRepository,
            TicketAssignmentContextProvider ticketAssignmentContextProvider,
            IAssigneeService assigneeService,
            IFilterService filterService,
            IEventBus eventBus,
            ILocalUserRepository localUserRepository,
            ITicketAccessValidateService ticketAccessValidateService)
        {
            _unitOfWork = unitOfWork;
            _ticketAssignmentRepository = ticketAssignmentRepository;
            _userService = userService;
            _ticketRepository = ticketRepository;
            _ticketAssignmentContextProvider = ticketAssignmentContextProvider;
            _eventBus = eventBus;
            _localUserRepository = localUserRepository;
            _ticketAccessValidateService = ticketAccessValidateService;
            _assigneeService = assigneeService;
            _filterService = filterService;
        }
        public void Handle(AutomationOnCreateFinished domainEvent)
        {
            // A ticket that cannot be found ends handling silently, with no failure event and no
            // save.
            if (!_ticketRepository.TryGet(domainEvent.TicketId, out var ticket))
            {
                return;
            }
            // Closed or already assigned tickets are left untouched, so an assignee set earlier is
            // never replaced here.
            if (ticket.Status == TicketStatus.Closed || ticket.Assignee != null)
            {
                return;
            }
            var assignments = new List<TicketAssignment>();
            // GetTicketAssignmentRules replaces the list created above through ref; it does not
            // fill it.
            GetTicketAssignmentRules(ticket, ref assignments);

            // Role is read from the rule's user, while Enabled and Activated come from the user
            // service's copy, so a user must pass both checks to be a candidate.
            var users = assignments
                .Where(u => u.User.UserRoleHd == UserRoleHd.Admin || u.User.UserRoleHd == UserRoleHd.Agent)
                .Select(x => x.User.Id);

            var usersList = _userService.GetUsers()
                .Where(u => u.Enabled && u.Activated && users.Contains(u.Id))
                .ToList();

            // A null result means there is no candidate; the failure event is still saved through
            // the unit of work before returning.
            User leastBusyUser = GetLeastBusyUser(usersList, ticket, assignments);
            if (leastBusyUser == null)
            {
                _eventBus.Trigger(new TicketAssignementFailed(ticket.Id));
                _unitOfWork.SaveChanges();
                return;
            }
            // Single expects exactly one rule for the chosen user and throws
            // InvalidOperationException if several matching rules name the same user.
            var assignee = assignments.Single(t => t.User.Id == leastBusyUser.Id);
            // Set before the update so the assignment is made under the context of the rule that
            // picked this user.
            _ticketAssignmentContextProvider.SetOriginContext(assignee);
            var ticketUpdater = new TicketUpdater
            {
                Id = domainEvent.TicketId,
                Assignee = leastBusyUser
            };
            _ticketRepository.Update(ticketUpdater);
            _eventBus.Trigger(new TicketAssignementSuccessful(ticket.Id, leastBusyUser.Id));
            _unitOfWork.SaveChanges();

            // This runs only after the assignment has been saved, and its own change is saved
            // separately.
            if (_assigneeService.HasAssignedToAnyTicket(leastBusyUser))
            {
                var filter = new TicketAssigneeFilter(leastBusyUser);
                _filterService.AddFilter(filter);
                _unitOfWork.SaveChanges();
            }
        }
        /// <summary>
        /// Only users with specified (limited) visibility whose rule is missing or set to All are checked
        /// against ticket access. Everyone else is treated as having access.
        /// </summary>
        private bool HasAgentAccessToTicket(Ticket ticket, User user, List<TicketAssignment> ticketAssignments)
        {
            // If the user has no rule, or has a rule whose quantifier is All, the user counts as
            // everyAgents.
            TicketAssignment ticketAssignment = ticketAssignments.FirstOrDefault(x => x.User.Id == user.Id);

            var everyAgents = ticketAssignment == null || ticketAssignment.QuantifierTicketAssignment == QuantifierTicketAssignment.All;

            // With null TicketVisibilitySettings the ?. yields null, which is not Specified, so
            // that user falls through to true. Example: Specified mode with a rule set to
            // something other than All also returns true without any access check.
            if (user.TicketVisibilitySettings?.Mode == TicketVisibilityMode.Specified && everyAgents)
            {
                return _ticketAccessValidateService.HasAgentAccessToTicket(ticket.Id, user);
            }

            return true;
        }
        /// <summary>
        /// Builds one filter for department, one for category (only if set) and one for requester
        /// groups, then keeps only active, non-deleted rules. Example: a ticket with no related
        /// device, no category and no requester yields WithoutDepartmentFilter and
        /// WithoutUserGroupIdsFilter only.
        /// </summary>
        private void GetTicketAssignmentRules(Ticket ticket, ref List<TicketAssignment> result)
        {
            var filters = new List<IFilter<TicketAssignment>>();
            if (ticket.RelatedDevice == null || ticket.RelatedDevice.Department == null)
            {
                filters.Add(new WithoutDepartmentFilter());
            }
            else
            {
                if (ticket.RelatedDevice.Department != null)
                {
                    filters.Add(new DepartmentFilterEqual(new[] { ticket.RelatedDevice.Department.Id }));
                }
            }
            if (ticket.Category != null)
            {
                filters.Add(new CategoryIdFilter(new Guid[] { ticket.Category.Id }));
            }

            var userGroupFiltersAdded = false;
            // A requester missing from the local user repository, or one with no groups, is
            // treated like no requester and gets WithoutUserGroupIdsFilter.
            if (ticket.Requester != null && _localUserRepository.TryGet(ticket.Requester.Id, out var user))
            {
                var userGroupsIds = user.AllGroups.Select(x => x.UserGroupId).ToArray();
                if (userGroupsIds.Length > 0)
                {
                    userGroupFiltersAdded = true;
                    filters.Add(new UserGroupIdsFilter(userGroupsIds));
                }
            }

            if (!userGroupFiltersAdded)
            {
                filters.Add(new WithoutUserGroupIdsFilter());
            }
            result = _ticketAssignmentRepository.Get(filters)
                .Where(x => x.IsActive && !x.Deleted)
                .ToList();
        }
    }
}
