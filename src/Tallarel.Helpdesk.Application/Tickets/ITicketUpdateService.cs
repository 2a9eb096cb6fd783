/*
 * Updates tickets: a single TicketUpdater yields the resulting events, while the batch form yields
 * TicketGroupProcessingErrors instead. UpdateAssigneeFilter takes the new and the old assignee and
 * returns nothing.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.Tickets;

namespace Tallarel.Helpdesk.Application.Tickets
{
    public interface ITicketUpdateService
    {
        void UpdateAssigneeFilter(User newAssignee, User oldAssignee);
        IEnumerable<TicketGroupProcessingErrors> UpdateMultipleTicketsWithPresent(IEnumerable<TicketUpdater> ticketUpdaters);
        IEnumerable<TicketEvent> UpdateTicket(TicketUpdater updater);
    }
}
