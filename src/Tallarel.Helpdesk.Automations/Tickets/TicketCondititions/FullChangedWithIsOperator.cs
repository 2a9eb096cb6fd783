/*
 * Change operators with to and from variants, plus plain equality checks on the current value.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum FullChangedWithIsOperator
    {
        Changed,
        NotChanged,
        ChangedTo,
        ChangedToOtherThan,
        ChangedFrom,
        ChangedFromOtherThan,
        Is,
        IsNot
    }
}
