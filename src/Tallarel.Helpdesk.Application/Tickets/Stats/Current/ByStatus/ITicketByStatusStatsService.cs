using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.Current.ByStatus
{
    /// <summary>
    /// Current ticket counts per status.
    /// </summary>
    public interface ITicketByStatusStatsService : ICurrentStatsService<IDictionary<TicketStatus, int>>
    {
    }
}
