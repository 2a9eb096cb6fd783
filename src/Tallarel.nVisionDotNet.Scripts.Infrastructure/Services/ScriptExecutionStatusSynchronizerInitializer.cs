using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Tallarel.nVisionDotNet.Scripts.App.Services;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.Services;

/// <summary>
/// Background module initializer that starts the <see cref="IScriptExecutionStatusSynchronizer"/>
/// at host startup.
/// </summary>
public class ScriptExecutionStatusSynchronizerInitializer(IScriptExecutionStatusSynchronizer synchronizer) : IBackgroundModuleInitializer
{
    /// <summary>
    /// Synchronizer that settles executions still marked pending or sent when the host starts.
    /// </summary>
    private readonly IScriptExecutionStatusSynchronizer _synchronizer = synchronizer;

    /// <summary>
    /// Returns the synchronizer's task directly, so a failure or cancellation there surfaces to the
    /// caller unchanged.
    /// </summary>
    public Task InitializeAsync(CancellationToken cancellationToken)
        => _synchronizer.SynchronizeStaleExecutionsAsync(cancellationToken);
}
