/*
 * Operators that only ask whether a value changed or not.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum SimpleChangedOperator
    {
        Changed,
        NotChanged
    }
}
