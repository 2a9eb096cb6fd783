/*
 * Chooses whether any or all of several items must match.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum OperatorBoth
    {
        Any,
        All
    }
}
