/*
 * Change operators, including changes to or away from a default value, combined with plain
 * equality and default checks on the current value.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum FullChangedWithDefaultOperator
    {
        Changed,
        NotChanged,
        ChangedTo,
        ChangedToOtherThan,
        ChangedFrom,
        ChangedFromOtherThan,
        ChangedToDefault,
        ChangedToOtherThanDefault,
        Is,
        IsNot,
        IsDefault,
        IsNotDefault
    }
}
