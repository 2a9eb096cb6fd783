/*
 * Background startup step that queues a single RefreshFixedAssetsCommand on the scheduler
 * registered under the key "FixedAssets". The refresh work runs wherever that command is handled,
 * not in this class.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Commands;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.Services;

/// <summary>
/// The scheduler is resolved by the key "FixedAssets", so a registration under exactly that key
/// must exist or this initializer cannot be constructed.
/// </summary>
public class RefreshDataInitializer(
    IOptions<JsonRpcSettings> settings,
    [FromKeyedServices("FixedAssets")] IPersistingCommandScheduler persistingCommandScheduler)
    : IBackgroundModuleInitializer
{
    private IPersistingCommandScheduler _persistingCommandScheduler = persistingCommandScheduler;

    public async Task InitializeAsync(CancellationToken cancellationToken)
    {
        // Each run enqueues one new command and returns once the scheduler has accepted it.
        await _persistingCommandScheduler.ScheduleAsync([new RefreshFixedAssetsCommand()]);
    }
}
