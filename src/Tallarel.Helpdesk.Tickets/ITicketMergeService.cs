/*
 * Contract for merging two tickets with a reason text.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Tickets
{
    public interface ITicketMergeService
    {
        /// <summary>
        /// Returns the TicketEvent sequence the merge of the two tickets produces.
        /// </summary>
        IEnumerable<TicketEvent> Merge(Ticket firstTicket, Ticket secondTicket, string mergeReasonDescription);
    }
}
