/*
 * Stored handler event with an integer key that carries the domain event's payload and type as
 * strings.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Core.Domain.Model.EventBus;

public interface IHandlerEvent : IEntity<int>, IEntity
{
    string DomainEventPayload { get; set; }

    string DomainEventType { get; set; }
}
