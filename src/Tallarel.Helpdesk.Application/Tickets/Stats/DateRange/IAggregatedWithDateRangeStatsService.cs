namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange
{
    /// <summary>
    /// The reaction times and the sources of new tickets over one date range.
    /// </summary>
    public interface IAggregatedWithDateRangeStatsService : IWithDateRangeStatService<AggregatedWithDateRangeStatServiceModel>
    {
    }
}
