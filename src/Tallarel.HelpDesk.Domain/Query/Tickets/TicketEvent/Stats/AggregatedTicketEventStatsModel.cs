/*
 * Wraps ticket event counts grouped by assignee, which is the only statistic this model carries,
 * set through the constructor.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Query.Tickets.TicketEvent.Stats;

public class AggregatedTicketEventStatsModel
{
    public AggregatedTicketEventStatsModel(ByAssigneeTicketEventStatsModel byAssigneeStats)
    {
        Assignee = byAssigneeStats;
    }

    [Required]
    public ByAssigneeTicketEventStatsModel Assignee { get; set; }
}
