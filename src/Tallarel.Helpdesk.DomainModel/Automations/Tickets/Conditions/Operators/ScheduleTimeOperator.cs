/*
 * Two time units, Hours = 0 and Days = 1, by order.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum ScheduleTimeOperator
    {
        Hours,
        Days
    }
}
