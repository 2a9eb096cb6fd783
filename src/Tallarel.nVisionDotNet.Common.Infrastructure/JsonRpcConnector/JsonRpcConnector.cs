/*
 * Base class for connectors that reach a JSON-RPC endpoint over a client WebSocket using
 * StreamJsonRpc. It acts as a client through a lazily attached TProxy and, when a subclass
 * supplies local RPC targets, as a server answering calls from the remote side. The WebSocket,
 * JsonRpc and proxy form one connection that is torn down together before any reconnect. A single
 * semaphore guards the decision to reuse or rebuild that connection. Server use goes through
 * StartListeningAndWaitForCompletionAsync, which connects when needed and waits for the connection
 * to end, followed by StopListeningWhenDispatchCompleted.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using StreamJsonRpc;

using System.Diagnostics.CodeAnalysis;
using System.Net.WebSockets;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;

public abstract class JsonRpcConnector<TProxy> : IJsonRpcConnector, IDisposable, IAsyncDisposable
    where TProxy : class, IDisposable
{
    protected readonly string RelativeUri;
    protected readonly JsonRpcSettings JsonRpcSettings;
    protected readonly ILogger<JsonRpcConnector<TProxy>> Logger;
    protected readonly Uri ServerUri;

    /// <summary>
    /// Lets only one caller at a time inspect or replace the connection in GetProxyAsync and
    /// StartListeningAndWaitForCompletionAsync.
    /// </summary>
    private readonly SemaphoreSlim _semaphore = new(1, 1);

    private ClientWebSocket? _webSocket;
    private JsonRpc? _jsonRpc;
    private TProxy? _proxy;

    /// <summary>
    /// Subclasses return a non-empty collection to become a server; null or empty leaves the
    /// connector client-only.
    /// </summary>
    protected virtual IReadOnlyCollection<LocalRpcTarget>? LocalRpcTargets => null;

    [MemberNotNullWhen(true, nameof(LocalRpcTargets))]
    public bool IsJsonRpcServer => LocalRpcTargets is not null && LocalRpcTargets.Count > 0;

    protected JsonRpcConnector(
        string relativeUri,
        IOptions<JsonRpcSettings> settings,
        ILogger<JsonRpcConnector<TProxy>> logger)
    {
        RelativeUri = relativeUri;
        JsonRpcSettings = settings.Value;
        Logger = logger;

        ServerUri = new Uri(new Uri(JsonRpcSettings.BaseServerUri), RelativeUri);
    }

    public virtual async Task StartListeningAndWaitForCompletionAsync(CancellationToken cancellationToken)
    {
        ThrowIfNotJsonRpcServer();

        JsonRpc jsonRpc;

        using (await _semaphore.WaitAsyncWithRelease(cancellationToken))
        {
            // A live connection is reused; only a freshly built one triggers the OnConnectedAsync
            // hook.
            if (IsConnectionActive())
            {
                jsonRpc = _jsonRpc;
            }
            else
            {
                jsonRpc = await ConnectJsonRpcAsync(cancellationToken);
                FireOnConnected(cancellationToken);
            }
        }

        // Waits for the connection to end and then for in-flight local calls to finish
        // dispatching; Unwrap flattens the inner task. If cancellationToken fires first, the
        // continuation is cancelled and the returned task ends cancelled.
        await jsonRpc.Completion
            .ContinueWith(_ => jsonRpc.DispatchCompletion, cancellationToken)
            .Unwrap();
    }

    public virtual async Task StopListeningWhenDispatchCompleted()
    {
        ThrowIfNotJsonRpcServer();

        if (!IsConnectionActive())
        {
            return;
        }

        // The continuation runs whether dispatch completed normally or faulted, and closes the
        // connection only after pending calls are done.
        await _jsonRpc.DispatchCompletion.ContinueWith(_ => CloseConnection());
    }

    public void CloseConnection()
    {
        try
        {
            if (IsWebSocketOpen())
            {
                // The close handshake is started but not awaited, and the socket is disposed right
                // after.
                _ = _webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
            }

            DisposeConnection();
        }
        catch (Exception ex)
        {
            // Errors here are only logged at Debug and never reach callers, including
            // DisposeAsyncCore.
            Logger.LogDebug(
                ex,
                "Error occurred while closing connection to the server: {ServerUri}. Error: {Error}",
                ServerUri,
                ex.Message);
        }
    }

    private void ThrowIfNotJsonRpcServer()
    {
        if (!IsJsonRpcServer)
        {
            throw new InvalidOperationException("This connector is not a JSON-RPC server.");
        }
    }

    /// <summary>
    /// Returns the cached proxy while the connection is live; otherwise it reuses or rebuilds the
    /// connection and attaches a new proxy. This path never runs OnConnectedAsync.
    /// </summary>
    protected virtual async Task<TProxy> GetProxyAsync()
    {
        using IDisposable _ = await _semaphore.WaitAsyncWithRelease();

        if (IsProxyActive())
        {
            return _proxy;
        }

        JsonRpc jsonRpc = IsConnectionActive()
            ? _jsonRpc
            : await ConnectJsonRpcAsync();

        return CreateJsonRpcClientProxy(jsonRpc);
    }

    [MemberNotNullWhen(true, nameof(_webSocket), nameof(_jsonRpc), nameof(_proxy))]
    private bool IsProxyActive() => IsConnectionActive() && _proxy is not null;

    [MemberNotNullWhen(true, nameof(_webSocket), nameof(_jsonRpc))]
    private bool IsConnectionActive() => IsWebSocketOpen() && _jsonRpc?.Completion.IsCompleted is false;

    [MemberNotNullWhen(true, nameof(_webSocket))]
    private bool IsWebSocketOpen() => _webSocket?.State == WebSocketState.Open;

    private async Task<JsonRpc> ConnectJsonRpcAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            // Existing socket, JsonRpc and proxy are dropped before new ones are assigned to the
            // same fields.
            DisposeConnection();

            Logger.LogDebug("Connecting to the server: {ServerUri}", ServerUri);

            ClientWebSocket webSocket = await ConnectWebSocketAsync(cancellationToken);
            JsonRpc jsonRpc = ConnectJsonRpc(webSocket);

            Logger.LogInformation("Connected to the server: {ServerUri}", ServerUri);

            return jsonRpc;
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error occurred while connecting to the server: {ServerUri}. Error: {Error}", ServerUri, ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Override point run in the background after each new server connection; the default does
    /// nothing.
    /// </summary>
    protected virtual async Task OnConnectedAsync(CancellationToken cancellationToken)
        => await Task.CompletedTask;

    private void FireOnConnected(CancellationToken cancellationToken)
    {
        // Task.Run is given CancellationToken.None so the hook is always scheduled, while the hook
        // itself still receives the caller's token; its exceptions are only logged.
        _ = Task.Run(async () =>
        {
            try
            {
                await OnConnectedAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "OnConnectedAsync hook failed for server: {ServerUri}", ServerUri);
            }
        }, CancellationToken.None);
    }

    private TProxy CreateJsonRpcClientProxy(JsonRpc jsonRpc)
    {
        // The proxy is stored so later GetProxyAsync calls can reuse it while the connection stays
        // active.
        _proxy = jsonRpc.Attach<TProxy>();

        return _proxy;
    }

    private async Task<ClientWebSocket> ConnectWebSocketAsync(CancellationToken cancellationToken)
    {
        _webSocket = new ClientWebSocket();

        // The server must accept this subprotocol; setting Proxy to null makes the socket connect
        // directly without a system proxy.
        _webSocket.Options.AddSubProtocol("nVision.NET");
        _webSocket.Options.Proxy = null;

        await _webSocket.ConnectAsync(ServerUri, cancellationToken);

        return _webSocket;
    }

    private JsonRpc ConnectJsonRpc(WebSocket webSocket)
    {
        _jsonRpc = new JsonRpc(new WebSocketMessageHandler(webSocket));

        if (IsJsonRpcServer)
        {
            // When ExposingMembersOn is set, only members of that type are exposed from the
            // target.
            foreach (LocalRpcTarget localRpcTarget in LocalRpcTargets)
            {
                if (localRpcTarget.ExposingMembersOn is null)
                {
                    _jsonRpc.AddLocalRpcTarget(localRpcTarget.Target, localRpcTarget.Options);
                }
                else
                {
                    _jsonRpc.AddLocalRpcTarget(
                        localRpcTarget.ExposingMembersOn,
                        localRpcTarget.Target,
                        localRpcTarget.Options);
                }
            }
        }

        // Targets, the Disconnected handler and tracing are all set up before StartListening,
        // since StreamJsonRpc does not accept new local targets after listening starts.
        _jsonRpc.Disconnected += OnDisconnected;

        _jsonRpc.ConfigureLogging(JsonRpcSettings.Logging);

        _jsonRpc.StartListening();

        return _jsonRpc;
    }

    private void OnDisconnected(object? sender, JsonRpcDisconnectedEventArgs args)
    {
        // DisposeConnection clears _webSocket before disposing the JsonRpc, so the event raised by
        // that disposal is not logged.
        if (_webSocket is null)
        {
            return;
        }

        // Logged as Information only for a local disposal or a remote termination with no
        // exception; every other case is logged as Error.
        LogLevel logLevel = args.Reason is DisconnectedReason.LocallyDisposed
                                or DisconnectedReason.RemotePartyTerminated
                            && args.Exception is null
            ? LogLevel.Information
            : LogLevel.Error;

        Logger.Log(
            logLevel,
            args.Exception,
            "Disconnected from the server: {ServerUri}. Reason: {Reason}, Description: {Description}",
            ServerUri,
            args.Reason,
            args.Description);
    }

    private void DisposeConnection()
    {
        // The socket field is cleared first so that OnDisconnected skips the event raised during
        // disposal; teardown then runs proxy, JsonRpc, socket.
        ClientWebSocket? disposedWebSocket = _webSocket;
        _webSocket = null;

        _proxy?.Dispose();
        _jsonRpc?.Dispose();

        disposedWebSocket?.Dispose();

        _proxy = null;
        _jsonRpc = null;
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            DisposeConnection();
            _semaphore.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Unlike Dispose, the async path starts a close handshake before disposing the connection.
    /// </summary>
    protected virtual ValueTask DisposeAsyncCore()
    {
        CloseConnection();
        _semaphore.Dispose();

        return ValueTask.CompletedTask;
    }

    public async ValueTask DisposeAsync()
    {
        await DisposeAsyncCore();
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Describes one local object to expose to the remote side, optionally limited to one type's
    /// members and with per-target options.
    /// </summary>
    protected record LocalRpcTarget(
        object Target,
        Type? ExposingMembersOn = null,
        JsonRpcTargetOptions? Options = null);
}
