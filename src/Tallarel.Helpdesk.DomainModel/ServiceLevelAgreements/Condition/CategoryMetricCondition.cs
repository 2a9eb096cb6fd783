/*
 * A metric condition pairing an EqualConditionOperator with a collection of Category values; its
 * Id comes from the MetricCondition constructor.
 */
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public class CategoryMetricCondition : MetricCondition, IMetricMultipleCondition<Category, EqualConditionOperator>
    {
        public EqualConditionOperator Operator { get; set; }
        public virtual ICollection<Category> Values { get; set; }
    }
}
