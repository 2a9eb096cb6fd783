/*
 * Group membership operators for metric conditions; IsInGroup is 0, the default.
 */
namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public enum GroupConditionOperator
    {
        IsInGroup,
        IsNotInGroup,
    }
}
