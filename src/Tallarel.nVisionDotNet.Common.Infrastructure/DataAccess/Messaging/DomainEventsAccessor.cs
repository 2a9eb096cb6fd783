/*
 * Gathers and clears the domain events of every aggregate root that the DbContext's change tracker
 * holds at the time of the call.
 */
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Messaging;

/// <summary>
/// Reads the domain events of the aggregates tracked by the module's DbContext.
/// </summary>
internal sealed class DomainEventsAccessor<TDbContext>(TDbContext dbContext) : IDomainEventsAccessor
    where TDbContext : DbContext
{
    /// <summary>
    /// The events are copied into a new list, so clearing the aggregates afterwards leaves the
    /// returned list intact.
    /// </summary>
    public IReadOnlyCollection<IDomainEvent> GetAllDomainEvents() =>
        GetAggregateRoots().SelectMany(x => x.DomainEvents).ToList();

    public void ClearAllDomainEvents()
    {
        foreach (var aggregateRoot in GetAggregateRoots())
        {
            aggregateRoot.ClearAllDomainEvents();
        }
    }

    /// <summary>
    /// The entries are copied to a list first, so callers walk a snapshot and not the live tracker.
    /// </summary>
    private List<IAggregateRoot> GetAggregateRoots() =>
        dbContext.ChangeTracker.Entries<IAggregateRoot>().Select(x => x.Entity).ToList();
}
