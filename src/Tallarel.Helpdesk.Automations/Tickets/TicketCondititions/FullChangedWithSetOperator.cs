/*
 * Change operators with to, from and set variants, plus checks on whether the current value equals
 * an argument or is set.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum FullChangedWithSetOperator
    {
        Changed,
        NotChanged,
        ChangedTo,
        ChangedToOtherThan,
        ChangedFrom,
        ChangedFromOtherThan,
        ChangedToSet,
        ChangedToNotSet,
        Is,
        IsNot,
        IsSet,
        IsNotSet
    }
}
