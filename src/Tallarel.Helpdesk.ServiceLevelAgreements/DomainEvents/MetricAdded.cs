/*
 * Domain event for a newly added metric that carries only the metric's Guid, not the metric
 * itself.
 */
using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents
{
    public class MetricAdded : IDomainEvent
    {
        public MetricAdded(Guid metricId)
        {
            MetricId = metricId;
        }

        public Guid MetricId { get; private set; }
    }
}
