/*
 * Turns domain events into strings and rebuilds an IDomainEvent from an IHandlerEvent, which
 * carries payload and type strings.
 */
using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.Core.Domain.Interface.EventBus;

public interface IDomainEventSerializer
{
    IDomainEvent Deserialize(IHandlerEvent handlerEvent);

    string Serialize<TDomainEvent>(TDomainEvent domainEvent)
        where TDomainEvent : IDomainEvent;
}
