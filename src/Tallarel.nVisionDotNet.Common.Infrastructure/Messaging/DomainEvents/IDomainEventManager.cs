namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.DomainEvents;

/// <summary>
/// Publishes events collected so far in the current scope.
/// </summary>
public interface IDomainEventManager
{
    /// <summary>
    /// Publish any pending domain events in appropriate contexts.
    /// </summary>
    Task PublishEventsAsync(CancellationToken cancellationToken = default);
}
