/*
 * Bridges a browser WebSocket to a back-end VNC WebSocket. During the handshake,
 * AuthenticateRequestAsync opens the back-end connection and refuses the client if too many
 * handshakes are pending or if the connect fails or times out. OnOpen starts a background loop
 * that relays back-end frames to the client, and OnMessageReceived sends client frames to the back
 * end. OnCloseAsync cancels the loop, then closes and disposes the back-end socket. The calls must
 * come in this order, because each one uses the socket or token source set up by the one before.
 */
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.Owin;

using Owin.WebSocket;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

using IOwinContext = Microsoft.Owin.IOwinContext;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.nVision.Web.HttpHost
{
    public class VncProxyWebSocket : WebSocketConnection
    {
        private readonly IVncConfig _config;
        private readonly ILogger _logger;

        /// <summary>
        /// Created in OnOpen; cancelling it stops both the relay loop and the forwarding of client
        /// messages.
        /// </summary>
        private CancellationTokenSource _cts;

        private ClientWebSocket _proxyWebSocket;
        private Task _proxyReceiveSendLoopTask;

        /// <summary>
        /// These static counters are shared by all connections: one counts handshakes in progress,
        /// the other counts open connections.
        /// </summary>
        private static int _pendingConnections;
        private static int _connections;

        /// <summary>
        /// The base constructor receives 65536 bytes as its message size, and the relay loop sizes
        /// its buffer by MaxMessageSize.
        /// </summary>
        public VncProxyWebSocket(IVncConfig config, ILoggerFactory loggerFactory) : base(64 * 1024)
        {
            _config = config;
            _logger = loggerFactory.Get();
        }

        public override async Task<bool> AuthenticateRequestAsync(IOwinRequest request)
        {
            try
            {
                var url = BuildProxyUriString();
                _proxyWebSocket = new ClientWebSocket();
                // The counter is incremented before the limit check and decremented in finally, so
                // a refused attempt doesn't keep its slot. With MaxPendingConnections set to 10,
                // the eleventh concurrent handshake sees 11 and is refused.
                var pendingConnections = Interlocked.Increment(ref _pendingConnections);
                try
                {
                    if (pendingConnections > _config.MaxPendingConnections)
                    {
                        _logger.Warn("VNC-WS: MaxPendingConnections reached");
                        return false;
                    }
                    // If the connect takes longer than ConnectTimeoutMS, the token cancels it and
                    // the handler below logs the error, disposes the socket and refuses the
                    // client.
                    using (var connectTimeout = new CancellationTokenSource(_config.ConnectTimeoutMS))
                    {
                        await _proxyWebSocket.ConnectAsync(new Uri(url), connectTimeout.Token);
                    }
                }
                finally
                {
                    Interlocked.Decrement(ref _pendingConnections);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);

                _proxyWebSocket?.Dispose();

                return false;
            }

            return true;
        }

        private string BuildProxyUriString()
        {
            var isNVisionDotNetWsRequestUrlMarkerPath = _config.NVisionDotNetWsRequestUrlMarkers.Any(x => Context.Request.Path.StartsWithSegments(new PathString(x)));
            var url = (isNVisionDotNetWsRequestUrlMarkerPath ? _config.NVisionDotNetProxyURI : _config.ProxyURI)
                      + Context.Request.Path.ToString()
                      + Context.Request.QueryString.ToUriComponent();
            return url;
        }

        public override void OnOpen()
        {
            Interlocked.Increment(ref _connections);

            _cts = new CancellationTokenSource();

            // The loop task is stored so that OnCloseAsync can wait for it to finish.
            _proxyReceiveSendLoopTask = Task.Run(async () => await ProxyReceiveSendLoopAsync());
        }

        public override async Task OnMessageReceived(ArraySegment<byte> message, WebSocketMessageType type)
        {
            // Each client frame is forwarded as a complete message, because endOfMessage is always
            // true.
            if (!_cts.IsCancellationRequested)
            {
                await _proxyWebSocket.SendAsync(message, type, true, _cts.Token);
            }
        }

        public override async Task OnCloseAsync(WebSocketCloseStatus? closeStatus, string closeStatusDescription)
        {
            // Cancelling ends the loop's pending receive, and awaiting the loop ensures it has
            // stopped before the back-end socket is closed and disposed.
            _cts.Cancel();

            await _proxyReceiveSendLoopTask;

            try
            {
                if (_proxyWebSocket.State == WebSocketState.Open)
                {
                    using (var closeTimeout = new CancellationTokenSource(_config.CloseTimeoutMS))
                    {
                        await _proxyWebSocket.CloseAsync(
                            closeStatus.GetValueOrDefault(WebSocketCloseStatus.ProtocolError),
                            closeStatusDescription,
                            closeTimeout.Token);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            _proxyWebSocket.Dispose();
            _cts.Dispose();

            Interlocked.Decrement(ref _connections);
        }

        private async Task ProxyReceiveSendLoopAsync()
        {
            try
            {
                // One buffer is reused for every receive; EndOfMessage is passed on, so fragmented
                // back-end messages reach the client as fragments.
                byte[] bufferBytes = new byte[MaxMessageSize];
                var buffer = new ArraySegment<byte>(bufferBytes);

                while (!_cts.IsCancellationRequested)
                {
                    var receiveResult = await _proxyWebSocket.ReceiveAsync(buffer, _cts.Token);

                    // Continuing re-checks the loop condition, which is now false, so the loop
                    // exits.
                    if (_cts.IsCancellationRequested)
                    {
                        continue;
                    }

                    switch (receiveResult.MessageType)
                    {
                        case WebSocketMessageType.Text:
                            await SendText(new ArraySegment<byte>(bufferBytes, 0, receiveResult.Count), receiveResult.EndOfMessage);
                            break;
                        case WebSocketMessageType.Binary:
                            await SendBinary(new ArraySegment<byte>(bufferBytes, 0, receiveResult.Count), receiveResult.EndOfMessage);
                            break;
                        case WebSocketMessageType.Close:
                            // A close from the back end aborts the client connection instead of
                            // sending a close handshake.
                            Abort();
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                Abort();
            }
        }

        /// <summary>
        /// Checks whether a comma-separated header contains a token, ignoring case and surrounding
        /// spaces. For example, Connection: "keep-alive, Upgrade" matches "upgrade".
        /// </summary>
        private static bool HasHeaderValue(IHeaderDictionary headers, string header, string supportedHeaderValue)
        {
            if (!headers.TryGetValue(header, out string[] values))
            {
                return false;
            }

            supportedHeaderValue = supportedHeaderValue.ToLower();
            foreach (var value in values)
            {
                var headerValues = value.Split(',');
                foreach (var headerValue in headerValues)
                {
                    if (headerValue.Trim().ToLower() == supportedHeaderValue)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
