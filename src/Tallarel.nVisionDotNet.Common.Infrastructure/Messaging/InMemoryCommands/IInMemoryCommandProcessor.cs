/*
 * Executes one in-memory command task, and the token can cancel it.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

public interface IInMemoryCommandProcessor
{
    Task ProcessAsync(InMemoryCommandTask commandTask, CancellationToken cancellationToken);
}
