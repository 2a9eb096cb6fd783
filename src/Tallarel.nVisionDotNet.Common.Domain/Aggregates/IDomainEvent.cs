using MediatR;

namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates;

/// <summary>
/// The non-generic base is what IAggregateRoot stores; MediatR publishes it as a notification.
/// </summary>
public interface IDomainEvent : INotification
{
}

public interface IDomainEvent<TId> : IDomainEvent
{
    TId EntityId { get; set; }

    string EntityName { get; set; }
}

/// <summary>
/// Typed events are always keyed by Guid.
/// </summary>
public interface IDomainEvent<TEntityType, TEventName> : IDomainEvent<Guid>
where TEntityType : struct where TEventName : struct
{
    TEntityType EntityType { get; set; }
    TEventName Name { get; set; }
}
