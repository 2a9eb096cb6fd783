/*
 * Time units, hours or days, for schedule-based condition values.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum ScheduleTimeOperator
    {
        Hours,
        Days
    }
}
