using System.Collections.Generic;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.Daily
{
    /// <summary>
    /// Ticket counts for each day of a date range.
    /// </summary>
    public interface IDailyStatsService : IWithDateRangeStatService<IEnumerable<DailyStatsModel>>
    {
    }
}
