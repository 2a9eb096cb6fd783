// Stand-in for Microsoft.AspNet.SignalR 2's OWIN hosting (app.MapSignalR) and its WebSockets
// transport: under /signalr it answers negotiate, start, ping and abort, and upgrades connect to a
// WebSocket on which the client invokes hub methods and receives the hubs' client method calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNet.SignalR.Infrastructure;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace Owin
{
    public static class SignalRAppBuilderExtensions
    {
        public static IAppBuilder MapSignalR(this IAppBuilder builder, HubConfiguration configuration)
        {
            var transport = new WebSocketTransport(configuration);
            return builder.Use(new Func<AppFunc, AppFunc>(next => environment => transport.Handle(environment, next)));
        }
    }
}

namespace Microsoft.AspNet.SignalR
{
    internal class WebSocketTransport
    {
        private const string Prefix = "/signalr";
        private readonly HubConfiguration _configuration;
        private readonly HubDispatcher _dispatcher;

        public WebSocketTransport(HubConfiguration configuration)
        {
            _configuration = configuration;
            _dispatcher = new HubDispatcher(configuration);
        }

        public Task Handle(IDictionary<string, object> environment, AppFunc next)
        {
            var path = Get<string>(environment, "owin.RequestPathBase") + Get<string>(environment, "owin.RequestPath");
            if (!path.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase)
                || (path.Length > Prefix.Length && path[Prefix.Length] != '/'))
            {
                return next(environment);
            }

            var request = new ServerRequest(environment);
            switch (path.Substring(Prefix.Length).Trim('/').ToLowerInvariant())
            {
                case "negotiate":
                    // ConnectionToken is the bare connection id. SignalR 2 issues a protected
                    // token that binds the id to the user's identity, so a client cannot choose
                    // another connection's id.
                    var connectionId = Guid.NewGuid().ToString();
                    // KeepAliveTimeout is always null, which tells the client keep-alives are off,
                    // and none are sent. SignalR 2 enables keep-alive by default.
                    var negotiation = new JObject
                    {
                        ["Url"] = Prefix,
                        ["ConnectionToken"] = connectionId,
                        ["ConnectionId"] = connectionId,
                        ["KeepAliveTimeout"] = null,
                        ["DisconnectTimeout"] = 30.0,
                        ["ConnectionTimeout"] = 110.0,
                        ["TryWebSockets"] = true,
                        ["ProtocolVersion"] = "1.5",
                        ["TransportConnectTimeout"] = 5.0,
                        ["LongPollDelay"] = 0.0
                    }.ToString(Formatting.None);
                    var callback = request.QueryString["callback"];
                    return _configuration.EnableJSONP && !string.IsNullOrEmpty(callback)
                        ? Write(environment, 200, callback + "(" + negotiation + ");", "application/javascript")
                        : Write(environment, 200, negotiation, "application/json");
                case "start":
                    return Write(environment, 200, "{\"Response\":\"started\"}", "application/json");
                case "ping":
                    return Write(environment, 200, "{\"Response\":\"pong\"}", "application/json");
                case "abort":
                    // The client closes its WebSocket as well, which ends the connection.
                    return Write(environment, 200, string.Empty, "text/plain");
                case "connect":
                case "reconnect":
                    return Connect(environment, request.QueryString["connectionToken"] ?? Guid.NewGuid().ToString());
                default:
                    return Write(environment, 404, "Unknown SignalR request: " + path, "text/plain");
            }
        }

        private Task Connect(IDictionary<string, object> environment, string connectionId)
        {
            var hubs = _dispatcher.Authorize(environment);
            if (hubs == null)
            {
                return Write(environment, 403, "Forbidden", "text/plain");
            }

            // Only WebSockets is served. Other transports get 400 here, whereas SignalR 2 also
            // offers long polling, server-sent events and forever frame.
            if (!(Get<object>(environment, "websocket.Accept") is Action<IDictionary<string, object>, Func<IDictionary<string, object>, Task>> accept))
            {
                return Write(environment, 400, "A WebSocket request is expected.", "text/plain");
            }

            accept(null, socket => Run(new WebSocketChannel(socket), connectionId, hubs));
            return Task.FromResult(0);
        }

        private async Task Run(WebSocketChannel socket, string connectionId, IDictionary<HubDescriptor, IRequest> hubs)
        {
            var connection = await _dispatcher.Open(connectionId, hubs, socket.SendText).ConfigureAwait(false);
            if (connection == null)
            {
                await socket.Close(WebSocketCloseStatus.PolicyViolation, "Connection id in use").ConfigureAwait(false);
                return;
            }

            try
            {
                await connection.Send(new JObject { ["C"] = "s-0", ["S"] = 1, ["M"] = new JArray() }.ToString(Formatting.None)).ConfigureAwait(false);
                string text;
                while ((text = await socket.ReceiveText().ConfigureAwait(false)) != null)
                {
                    await connection.Send(await _dispatcher.Invoke(connection, text).ConfigureAwait(false)).ConfigureAwait(false);
                }

                await socket.Close(WebSocketCloseStatus.NormalClosure, string.Empty).ConfigureAwait(false);
            }
            catch (Exception exception) when (exception is WebSocketException || exception is IOException || exception is ObjectDisposedException || exception is JsonException)
            {
                // The client went away without closing, or sent what is no hub call: the connection ends.
            }
            finally
            {
                // stopCalled is always true, even when the socket failed without the client
                // stopping. SignalR 2 passes false when a connection ends by timeout rather than
                // by the client's stop.
                await _dispatcher.Disconnect(connection, true).ConfigureAwait(false);
            }
        }

        private static async Task Write(IDictionary<string, object> environment, int statusCode, string body, string contentType)
        {
            environment["owin.ResponseStatusCode"] = statusCode;
            var headers = Get<IDictionary<string, string[]>>(environment, "owin.ResponseHeaders");
            if (headers != null)
            {
                headers["Content-Type"] = new[] { contentType + "; charset=utf-8" };
            }

            var bytes = Encoding.UTF8.GetBytes(body);
            await Get<Stream>(environment, "owin.ResponseBody").WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
        }

        private static T Get<T>(IDictionary<string, object> environment, string key) where T : class =>
            environment.TryGetValue(key, out var value) ? value as T : null;
    }

    /// <summary>Text messages over the WebSocket that the host accepted (its WebSocketContext).</summary>
    internal class WebSocketChannel
    {
        private readonly WebSocket _socket;

        public WebSocketChannel(IDictionary<string, object> socket)
        {
            _socket = ((WebSocketContext)socket[typeof(WebSocketContext).FullName]).WebSocket;
        }

        public Task SendText(string text) =>
            _socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None);

        public Task Close(WebSocketCloseStatus status, string description) =>
            _socket.State == WebSocketState.Open || _socket.State == WebSocketState.CloseReceived
                ? _socket.CloseOutputAsync(status, description, CancellationToken.None)
                : Task.FromResult(0);

        /// <summary>The next whole text message, or null once the client closes.</summary>
        public async Task<string> ReceiveText()
        {
            var buffer = new byte[8192];
            using (var message = new MemoryStream())
            {
                WebSocketReceiveResult result;
                do
                {
                    result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).ConfigureAwait(false);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        return null;
                    }

                    message.Write(buffer, 0, result.Count);
                }
                while (!result.EndOfMessage);

                return Encoding.UTF8.GetString(message.ToArray());
            }
        }
    }
}
