/*
 * Single operator, so every value of this type, including the default, is IsEqual.
 */
namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public enum SourceConditionOperator
    {
        IsEqual,
    }
}
