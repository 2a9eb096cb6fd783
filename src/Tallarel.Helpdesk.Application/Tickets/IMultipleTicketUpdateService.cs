/*
 * Updates tickets in bulk: it takes a sequence of TicketUpdater objects and returns a sequence of
 * TicketEvent results.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets;

namespace Tallarel.Helpdesk.Application.Tickets
{
    public interface IMultipleTicketUpdateService
    {
        IEnumerable<TicketEvent> UpdateTicket(IEnumerable<TicketUpdater> updaters);
    }
}
