/*
 * Extends the base condition with a collection of argument values, so a condition can compare
 * against several values at once.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public interface IMetricMultipleCondition<TArgument, TOperator> :
        IMetricCondition<TOperator>
    {
        ICollection<TArgument> Values { get; set; }
    }
}
