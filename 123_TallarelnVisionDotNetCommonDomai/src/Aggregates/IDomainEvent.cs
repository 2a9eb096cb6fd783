using MediatR;

namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates;

/// <summary>
/// The non-generic IDomainEvent base, taken from the MediatR namespace, is what IAggregateRoot
/// stores.
/// </summary>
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
