/*
 * Change, default and ordering operators on a value, plus the same checks applied to its current
 * value.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum FullChangedWithDefaultAndComparisionOperator
    {
        Changed,
        NotChanged,
        ChangedTo,
        ChangedToOtherThan,
        ChangedFrom,
        ChangedFromOtherThan,
        ChangedToDefault,
        ChangedToOtherThanDefault,
        ChangedToHigherThan,
        ChangedToLowerThan,
        Is,
        IsNot,
        IsDefault,
        IsNotDefault,
        IsHigherThan,
        IsLowerThan,
        IsHigherThanOrEqualTo,
        IsLowerThanOrEqualTo,
        /// <summary>
        /// These two are declared last, so they take the values 18 and 19 rather than sitting
        /// beside the other ChangedTo comparisons.
        /// </summary>
        ChangedToHigherThanOrEqualTo,
        ChangedToLowerThanOrEqualTo
    }
}
