/*
 * IsLessThan = 0 and IsGreaterThan = 1, with no equality operator.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum DisplayIdOperator
    {
        IsLessThan,
        IsGreaterThan
    }
}
