namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

/// <summary>
/// Publishes a batch of in-memory command tasks taken from the pending queue.
/// </summary>
public interface IInMemoryCommandPublisher
{
    /// <summary>
    /// Publishes the provided <paramref name="pendingInMemoryCommandTasks"/> collection.
    /// </summary>
    Task PublishAsync(IReadOnlyCollection<InMemoryCommandTask> pendingInMemoryCommandTasks,
        CancellationToken cancellationToken = default);
}
