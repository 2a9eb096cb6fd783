using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.Current.ByPriority
{
    /// <summary>
    /// Current ticket counts per priority id.
    /// </summary>
    public interface ITicketByPriorityStatsService : ICurrentStatsService<IDictionary<Guid, int>>
    {
    }
}
