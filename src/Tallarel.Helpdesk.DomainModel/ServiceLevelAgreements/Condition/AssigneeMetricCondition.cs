/*
 * A metric condition pairing an EqualConditionOperator with a collection of User values through
 * IMetricMultipleCondition, the same shape as the requestor condition.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public class AssigneeMetricCondition : MetricCondition, IMetricMultipleCondition<User, EqualConditionOperator>
    {
        public EqualConditionOperator Operator { get; set; }
        public virtual ICollection<User> Values { get; set; }
    }
}
