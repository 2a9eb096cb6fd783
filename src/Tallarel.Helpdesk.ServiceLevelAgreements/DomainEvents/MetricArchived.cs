/*
 * Domain event for an archived metric that carries only the metric's Guid, not the metric itself.
 */
using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents
{
    public class MetricArchived : IDomainEvent
    {
        public MetricArchived(Guid metricId)
        {
            MetricId = metricId;
        }

        public Guid MetricId { get; private set; }
    }
}
