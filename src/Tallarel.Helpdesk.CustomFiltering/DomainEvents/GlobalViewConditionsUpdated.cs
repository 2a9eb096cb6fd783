/*
 * Domain event that names which view, inside which global view aggregator, had its conditions
 * changed. Like the aggregator-added event, it implements both event interfaces.
 */
namespace Tallarel.Helpdesk.CustomFiltering.DomainEvents
{
    using System;

    using Core.Domain.Model.EventBus;

    public class GlobalViewConditionsUpdated : HelpDesk.Domain.Model.EventBus.IDomainEvent, IDomainEvent
    {
        public GlobalViewConditionsUpdated(Guid globalViewAggregatorId, Guid viewId)
        {
            GlobalViewAggregatorId = globalViewAggregatorId;
            ViewId = viewId;
        }

        public Guid GlobalViewAggregatorId { get; }
        public Guid ViewId { get; }
    }
}
