/*
 * Extends the base condition with one argument value to compare against.
 */
namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public interface IMetricSingleCondition<TArgument, TOperator> :
        IMetricCondition<TOperator>
    {
        TArgument Value { get; set; }
    }
}
