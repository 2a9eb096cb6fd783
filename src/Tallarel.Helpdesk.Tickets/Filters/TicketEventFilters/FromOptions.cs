/*
 * Lists the time windows the stats service counts ticket events over.
 */
namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters
{
    public enum FromOptions
    {
        LastWeek,
        LastMonth,
        LastYear
    }
}
