/*
 * Equality, default-value and ordering operators for comparing a value against an argument.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum ComparisionOperator
    {
        Is,
        IsNot,
        IsDefault,
        IsNotDefault,
        IsHigherThan,
        IsLowerThan,
        IsHigherThanOrEqualTo,
        IsLowerThanOrEqualTo
    }
}
