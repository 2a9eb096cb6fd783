namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates;

/// <summary>
/// Collects the domain events raised by the aggregate until the unit of work publishes them.
/// </summary>
public abstract class AggregateRoot<TId> : Entity<TId>, IAggregateRoot
{
    private readonly List<IDomainEvent> _domainEvents = [];

    public IReadOnlyCollection<IDomainEvent> DomainEvents => _domainEvents.AsReadOnly();

    protected AggregateRoot() { }

    protected AggregateRoot(TId id) : base(id) { }

    protected void PublishEvent(IDomainEvent domainEvent)
    {
        _domainEvents.Add(domainEvent);
    }

    public void ClearAllDomainEvents()
    {
        _domainEvents.Clear();
    }
}
