using System.Collections.Generic;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.AverageReactionTime
{
    /// <summary>
    /// The average first staff reply time and its bands over a date range.
    /// </summary>
    public interface IAverageReactionTimeTicketStatsService : IWithDateRangeStatService<IList<BaseReactionTimeTicketStatsModel>>
    {
    }
}
