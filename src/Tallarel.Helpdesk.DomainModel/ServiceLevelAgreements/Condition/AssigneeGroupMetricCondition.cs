/*
 * A metric condition pairing a GroupConditionOperator with a collection of UserGroup values,
 * exposed through IMetricMultipleCondition.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public class AssigneeGroupMetricCondition : MetricCondition, IMetricMultipleCondition<UserGroup, GroupConditionOperator>
    {
        public GroupConditionOperator Operator { get; set; }
        public virtual ICollection<UserGroup> Values { get; set; }
    }
}
