namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.SourceOfNewTickets
{
    /// <summary>
    /// The shares of new tickets created by mail and on the web over a date range.
    /// </summary>
    public interface ISourceOfNewTicketsStatsService : IWithDateRangeStatService<SourceOfNewTicketsStatServiceModel>
    {
    }
}
