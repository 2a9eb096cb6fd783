/*
 * Deletes several tickets by Guid and returns TicketGroupProcessingErrors instead of the deleted
 * tickets.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;

namespace Tallarel.Helpdesk.Application.Tickets
{
    public interface ITicketDeleteService
    {
        IEnumerable<TicketGroupProcessingErrors> DeleteMultipleTicketsWithPresent(IEnumerable<Guid> ids);
    }
}
