/*
 * Is, IsNot, IsDefault and IsNotDefault, numbered 0 to 3.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum CategoryOperator
    {
        Is,
        IsNot,
        IsDefault,
        IsNotDefault
    }
}
