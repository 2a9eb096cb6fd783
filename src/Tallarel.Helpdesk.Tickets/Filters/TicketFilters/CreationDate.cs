/*
 * Five calendar ranges, from today to the present year, for ticket creation-date filtering.
 */
namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public enum CreationDate
    {
        Today,
        Yesterday,
        PresentWeek,
        PresentMonth,
        PresentYear
    }
}
