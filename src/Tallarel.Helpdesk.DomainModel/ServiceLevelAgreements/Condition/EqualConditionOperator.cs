/*
 * Equality operators for metric conditions; IsEqual is 0 and so the default.
 */
namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public enum EqualConditionOperator
    {
        IsEqual,
        IsNotEqual,
    }
}
