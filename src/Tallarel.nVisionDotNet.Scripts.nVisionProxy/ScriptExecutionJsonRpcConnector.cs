using Tallarel.nVisionDotNet.Common.App.Decorators;
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.Scripts.nVisionProxy.Abstractions;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Scripts.nVisionProxy;

/// <summary>
/// Connects to the "scripts" endpoint to run scripts on devices, and exposes the script execution
/// notification service so the server can report a finished run back into this process.
/// </summary>
public sealed class ScriptExecutionJsonRpcConnector(
    IOptions<JsonRpcSettings> settings,
    ILogger<ScriptExecutionJsonRpcConnector> logger,
    IServiceProvider serviceProvider)
    : JsonRpcConnector<IScriptExecutionServerProxy>(ConnectorRelativeUri, settings, logger), IScriptExecutionConnector
{
    public const string ConnectorRelativeUri = "scripts";

    protected override IReadOnlyCollection<LocalRpcTarget> LocalRpcTargets =>
    [
        new LocalRpcTarget(ServiceScopeWrappedDecorator<IScriptExecutionNotificationService, IScriptExecutionNotificationService>.Create(serviceProvider))
    ];

    public async Task<ExecuteScriptOnDeviceResponse> ExecuteScriptOnDeviceAsync(ExecuteScriptOnDeviceRequest request,
        CancellationToken cancellationToken = default)
    {
        var rpc = await GetProxyAsync();
        return await rpc.ExecuteScriptOnDevice(request, cancellationToken);
    }
}
