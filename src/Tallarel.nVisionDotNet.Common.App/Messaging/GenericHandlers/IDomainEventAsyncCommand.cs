/*
 * An async command that carries a single domain event, which is set only at initialization.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Common.App.Messaging.GenericHandlers;

public interface IDomainEventAsyncCommand<TDomainEvent> : IAsyncCommand where TDomainEvent : IDomainEvent
{
    TDomainEvent DomainEvent { get; init; }
}
