/*
 * Handles an exception thrown while running an in-memory command, given the attempt number.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

public interface IInMemoryCommandExceptionHandler
{
    Task HandleAsync(Exception ex, InMemoryCommandTask commandTask, int attempt);
}
