/*
 * Domain event that carries only the id of a newly added global view aggregator. It implements two
 * same-named event interfaces from different namespaces.
 */
namespace Tallarel.Helpdesk.CustomFiltering.DomainEvents
{
    using System;

    using Core.Domain.Model.EventBus;

    public class GlobalViewAggregatorAdded : HelpDesk.Domain.Model.EventBus.IDomainEvent, IDomainEvent
    {
        public GlobalViewAggregatorAdded(Guid globalViewAggregatorId)
        {
            GlobalViewAggregatorId = globalViewAggregatorId;
        }
        public Guid GlobalViewAggregatorId { get; }
    }
}
