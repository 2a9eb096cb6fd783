/*
 * Merges tickets: Merge takes source and destination ids plus a reason and returns ticket events,
 * and GetTicketMergedEvent returns the merge event for a source id.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.Application.Tickets
{
    public interface ITicketMergingService
    {
        TicketMergedWithAnotherEvent GetTicketMergedEvent(Guid source);
        IEnumerable<TicketEvent> Merge(Guid source, Guid destination, string mergeReasonDescription);
    }
}
