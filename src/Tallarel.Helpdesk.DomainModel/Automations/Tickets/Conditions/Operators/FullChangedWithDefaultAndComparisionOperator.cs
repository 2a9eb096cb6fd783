/*
 * Twenty operators numbered 0 to 19 by position. The two or-equal change operators come last,
 * after the Is group. With no explicit values, adding a member only at the end is the one change
 * that keeps every existing number.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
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
        ChangedToHigherThanOrEqualTo,
        ChangedToLowerThanOrEqualTo
    }
}
