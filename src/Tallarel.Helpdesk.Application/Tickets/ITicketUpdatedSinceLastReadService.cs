/*
 * Checks whether a ticket has changed since it was last read.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Application.Tickets
{
    public interface ITicketUpdatedSinceLastReadService
    {
        bool UpdatedSinceLastRead(Ticket ticket);
    }
}
