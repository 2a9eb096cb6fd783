/*
 * Marks one ticket, identified by Guid, as read; nothing is returned.
 */
using System;

namespace Tallarel.Helpdesk.Application.Tickets
{
    public interface ITicketMarkingAsReadService
    {
        void MarkTicketAsRead(Guid ticketId);
    }
}
