using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.Current.ByCategory
{
    /// <summary>
    /// Current ticket counts per category id.
    /// </summary>
    public interface ITicketsByCategoryStatsService : ICurrentStatsService<IDictionary<Guid, int>>
    {
    }
}
