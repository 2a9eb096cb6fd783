/*
 * Operators for whether a value changed at all, or changed to or from an argument.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum FullChangedOperator
    {
        Changed,
        NotChanged,
        ChangedTo,
        NotChangedTo,
        ChangedFrom,
        NotChangedFrom
    }
}
