/*
 * A metric condition pairing an EqualConditionOperator with a collection of Priority values,
 * exposed through IMetricMultipleCondition.
 */
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public class PriorityMetricCondition : MetricCondition, IMetricMultipleCondition<Priority, EqualConditionOperator>
    {
        public EqualConditionOperator Operator { get; set; }
        public virtual ICollection<Priority> Values { get; set; }
    }
}
