/*
 * Six operators numbered 0 to 5, ending with IsDeleted and IsDisabled.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum AssigneeOperator
    {
        Is,
        IsNot,
        IsSet,
        IsNotSet,
        IsDeleted,
        IsDisabled   
    }
}
