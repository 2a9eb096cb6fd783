/*
 * Declares one operation that synchronizes the status of stale script executions.
 */
namespace Tallarel.nVisionDotNet.Scripts.App.Services;

public interface IScriptExecutionStatusSynchronizer
{
    Task SynchronizeStaleExecutionsAsync(CancellationToken cancellationToken);
}
