/*
 * Declares checking where a priority is used, and listing the unclosed tickets that use it.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Application.Priorities
{
    public interface IPriorityUsagesService
    {
        PriorityUsage CheckUsage(Guid priorityId);
        IEnumerable<Ticket> GetUnclosedTicketsWithPriorityUsage(Guid priorityId);
    }
}
