/*
 * Eight operators numbered 0 to 7: equality checks, default checks, then four ordered comparisons.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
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
