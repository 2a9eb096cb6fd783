using MediatR;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Common.App.DomainEvents;

/// <summary>
/// Handles a domain event when the unit of work publishes it, before the changes are saved.
/// </summary>
public interface IDomainEventHandler<in TDomainEvent> : INotificationHandler<TDomainEvent>
    where TDomainEvent : IDomainEvent
{
}
