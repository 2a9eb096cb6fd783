/*
 * Eight operators numbered 0 to 7; the first three match ApprovalPathOperatorForCreation's in name
 * and number.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum ApprovalPathOperator
    {
        IsSet,
        IsNotSet,
        HasApprover,
        NeedsApproverDecisionFrom,
        IsPending,
        IsAccepted,
        IsRejected,
        IsAcceptedOrRejected
    }
}
