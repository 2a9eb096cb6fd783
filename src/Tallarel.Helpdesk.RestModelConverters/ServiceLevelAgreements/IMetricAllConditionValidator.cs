/*
 * Contract for checking a set of service-level metric conditions together, returning whether they
 * are valid.
 */
namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements
{
    using System.Collections.Generic;
    using DomainModel.ServiceLevelAgreements.Condition;

    public interface IMetricAllConditionValidator
    {
        bool AreConditionsValid(IEnumerable<MetricCondition> metricConditions);
    }
}
