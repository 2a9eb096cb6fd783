/*
 * Processes an in-memory command task on its retry path, and the token can cancel it.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

public interface IInMemoryCommandRetryProcessor
{
    Task ProcessRetryAsync(InMemoryCommandTask commandTask, CancellationToken cancellationToken);
}
