/*
 * Base for metric conditions whose constructor gives each instance a new Guid Id, while
 * ConditionType keeps its default until assigned.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public abstract class MetricCondition : IEntity<Guid>
    {
        protected MetricCondition()
        {
            Id = Guid.NewGuid();
        }

        public MetricConditionType ConditionType { get; set; }
        public Guid Id { get; set; }
    }
}
