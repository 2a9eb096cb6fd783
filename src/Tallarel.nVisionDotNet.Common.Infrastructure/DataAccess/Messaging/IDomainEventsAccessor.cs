using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Messaging;

/// <summary>
/// Events are read then cleared as separate calls, so a caller reads before clearing to avoid
/// losing events.
/// </summary>
public interface IDomainEventsAccessor
{
    /// <summary>
    /// Gets a read-only collection of all domain events currently present.
    /// </summary>
    /// <returns>Read-only collection of all domain events.</returns>
    IReadOnlyCollection<IDomainEvent> GetAllDomainEvents();

    /// <summary>
    /// Clears all currently present domain events.
    /// </summary>
    void ClearAllDomainEvents();
}
