/*
 * Domain events name the affected entity by id and an optional name; the Guid-keyed form is
 * extended by one that also records a struct entity type and an event name.
 */
namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates;

public class DomainEvent<TId> : IDomainEvent<TId>
{
    public TId EntityId { get; set; }
    public string EntityName { get; set; }

    protected DomainEvent()
    {
        // The null-forgiving default leaves EntityId at its type's default value without a
        // nullable warning, until a setter assigns it.
        EntityId = default!;
    }

    public DomainEvent(TId entityId, string entityName = null)
    {
        EntityId = entityId;
        EntityName = entityName;
    }
}
public class DomainEvent : DomainEvent<Guid>
{
    protected DomainEvent() { }
    public DomainEvent(Guid entityId, string entityName = null) : base(entityId, entityName) { }
}
public class DomainEvent<TEntityType, TEventName> : DomainEvent, IDomainEvent<TEntityType, TEventName>
where TEntityType : struct where TEventName : struct
{
    public TEntityType EntityType { get; set; }
    public TEventName Name { get; set; }

    protected DomainEvent()
    { }

    public DomainEvent(TEntityType entityType, TEventName name, Guid entityId, string entityName = null)
        : base(entityId, entityName)
    {
        EntityType = entityType;
        Name = name;
        EntityId = entityId;
        EntityName = entityName;
    }
}
