/*
 * Generic base for metric conditions; it pairs a condition kind with an operator from the given
 * enum type.
 */
namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public interface IMetricCondition<TOperator>
    {
        MetricConditionType ConditionType { get; set; }
        TOperator Operator { get; set; }
    }
}
