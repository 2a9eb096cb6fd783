/*
 * IsSet, IsNotSet and HasApprover, numbered 0 to 2.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum ApprovalPathOperatorForCreation
    {
        IsSet,
        IsNotSet,
        HasApprover
    }
}
