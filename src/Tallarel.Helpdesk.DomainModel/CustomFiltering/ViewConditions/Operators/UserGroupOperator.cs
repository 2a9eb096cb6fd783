/*
 * The same two members and numbers as OperatorIsInGroup.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum UserGroupOperator
    {
        IsInGroup,
        IsNotInGroup
    }
}
