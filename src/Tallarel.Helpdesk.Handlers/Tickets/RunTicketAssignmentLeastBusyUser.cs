using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    using TicketAssignment = Tallarel.Helpdesk.DomainModel.TicketAssignments.TicketAssignment;

    public partial class RunTicketAssignmentOnAutomationOnCreateFinished
    {
        /// <summary>
        /// Of the candidates who may see the ticket, the one with the fewest assigned tickets that
        /// are not closed; on a tie the first in the list. Null when no candidate is left.
        /// </summary>
        private User GetLeastBusyUser(List<User> users, Ticket ticket, List<TicketAssignment> assignments)
        {
            var candidates = users.Where(u => HasAgentAccessToTicket(ticket, u, assignments)).ToList();
            var ids = candidates.Select(u => u.Id).ToArray();
            var openTickets = _ticketRepository.GetAll()
                .Where(t => t.Assignee != null && ids.Contains(t.Assignee.Id) && t.Status != TicketStatus.Closed)
                .GroupBy(t => t.Assignee.Id)
                .Select(g => new { UserId = g.Key, Count = g.Count() })
                .ToDictionary(x => x.UserId, x => x.Count);

            return candidates
                .OrderBy(u => openTickets.TryGetValue(u.Id, out var count) ? count : 0)
                .FirstOrDefault();
        }
    }
}
