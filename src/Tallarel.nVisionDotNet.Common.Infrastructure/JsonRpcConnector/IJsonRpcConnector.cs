namespace Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;

/// <summary>
/// JSON-RPC connector is responsible for sending commands to external systems.
/// Either through WebSockets or simple HTTP POST requests.
/// </summary>
public interface IJsonRpcConnector
{
    /// <summary>
    /// Returns true when an active or known JSON-RPC server connection is configured.
    /// </summary>
    bool IsJsonRpcServer { get; }

    /// <summary>
    /// Starts listening for incoming JSON-RPC commands and keeps the connector alive until the cancellation token is cancelled.
    /// </summary>
    Task StartListeningAndWaitForCompletionAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Signals that no further commands will be pushed through the connector.
    /// </summary>
    Task StopListeningWhenDispatchCompleted();
}
