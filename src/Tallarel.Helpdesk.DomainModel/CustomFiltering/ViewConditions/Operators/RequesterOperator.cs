/*
 * Five operators numbered 0 to 4; IsAnonymous, the last, is 4.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum RequesterOperator
    {
        Is,
        IsNot,
        IsDeleted,
        IsDisabled,
        IsAnonymous
    }
}
