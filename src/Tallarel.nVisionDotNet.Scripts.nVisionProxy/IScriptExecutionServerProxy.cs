using Tallarel.nVisionDotNet.Scripts.nVisionProxy.Abstractions;

namespace Tallarel.nVisionDotNet.Scripts.nVisionProxy;

/// <summary>
/// Script execution on the nVision server. Method names are matched by name on the server.
/// </summary>
public interface IScriptExecutionServerProxy : IDisposable
{
    Task<ExecuteScriptOnDeviceResponse> ExecuteScriptOnDevice(ExecuteScriptOnDeviceRequest request,
        CancellationToken cancellationToken = default);
}
