/*
 * Runs one dispatched CommandTask, and the token can cancel that processing.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

public interface ICommandProcessor
{
    Task ProcessAsync(CommandTask commandTask, CancellationToken cancellationToken);
}
