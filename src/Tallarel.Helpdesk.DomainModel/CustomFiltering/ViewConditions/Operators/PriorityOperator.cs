/*
 * Six operators numbered 0 to 5; the ordered comparisons come before the default checks.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum PriorityOperator
    {
        Is,
        IsNot,
        IsGreaterThan,
        IsLessThan,
        IsDefault,
        IsNotDefault
    }
}
