// Stand-in for Fleck's WebSocketServer. Mono's HttpListener accepts no WebSocket requests, so the
// listening and the WebSocket protocol are handed on to the served websocket-sharp server
// (package WebSocketSharp-netstandard); this class keeps Fleck's shape: a location such as
// "ws://0.0.0.0:8181", an optional certificate, and a callback run for each accepted connection.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Fleck
{
    public class WebSocketServer : IDisposable
    {
        private readonly Uri _location;
        private WebSocketSharp.Server.WebSocketServer _server;

        /// <summary>
        /// The host of the location must be an IP address, as with Fleck. The dual-stack switch only
        /// matters for an IPv6 address; the server listens on the address given.
        /// </summary>
        public WebSocketServer(string location, bool supportDualStack = true)
        {
            _location = new Uri(location);
            if (_location.Scheme != "ws" && _location.Scheme != "wss")
            {
                throw new FormatException("Location must use the ws or wss scheme: " + location);
            }

            IPAddress.Parse(_location.Host.Trim('[', ']'));
        }

        /// <summary>
        /// Needed for a wss location: the server presents it in the TLS handshake.
        /// </summary>
        public X509Certificate2 Certificate { get; set; }

        public void Start(Action<IWebSocketConnection> config)
        {
            var secure = _location.Scheme == "wss";
            _server = new WebSocketSharp.Server.WebSocketServer(IPAddress.Parse(_location.Host.Trim('[', ']')), _location.Port, secure);
            if (secure)
            {
                _server.SslConfiguration.ServerCertificate = Certificate;
            }

            // Fleck answers on any path; each accepted connection is handed to the callback before
            // its first message, so the handlers it sets see every message.
            _server.AddWebSocketService(_location.AbsolutePath, () =>
            {
                var connection = new WebSocketConnection();
                config(connection);
                return connection.Behavior;
            });
            _server.Start();
        }

        public void Dispose()
        {
            _server?.Stop();
            _server = null;
        }

        private class WebSocketConnection : IWebSocketConnection
        {
            public WebSocketConnection()
            {
                Behavior = new ConnectionBehavior(this);
            }

            public WebSocketBehavior Behavior { get; }

            public Action<string> OnMessage { get; set; } = message => { };

            public Action OnClose { get; set; } = () => { };

            public Action<Exception> OnError { get; set; } = exception => { };

            public Task Send(string message)
            {
                var sent = new TaskCompletionSource<bool>();
                try
                {
                    Behavior.Context.WebSocket.SendAsync(message, completed =>
                    {
                        if (completed)
                        {
                            sent.TrySetResult(true);
                        }
                        else
                        {
                            sent.TrySetException(new IOException("The message could not be sent."));
                        }
                    });
                }
                catch (Exception e)
                {
                    sent.TrySetException(e);
                }

                return sent.Task;
            }

            /// <summary>
            /// Returns at once, as Fleck's Close does; the close handshake goes on in the background,
            /// so the server drops the connection before its peer sees the close.
            /// </summary>
            public void Close()
            {
                Behavior.Context.WebSocket.CloseAsync();
            }
        }

        /// <summary>
        /// Receives websocket-sharp's callbacks for one session and hands them to the connection's handlers.
        /// </summary>
        private class ConnectionBehavior : WebSocketBehavior
        {
            private readonly WebSocketConnection _connection;

            public ConnectionBehavior(WebSocketConnection connection)
            {
                _connection = connection;
            }

            protected override void OnMessage(MessageEventArgs e)
            {
                if (e.IsText)
                {
                    _connection.OnMessage(e.Data);
                }
            }

            protected override void OnClose(CloseEventArgs e)
            {
                _connection.OnClose();
            }

            protected override void OnError(WebSocketSharp.ErrorEventArgs e)
            {
                _connection.OnError(e.Exception ?? new IOException(e.Message));
            }
        }
    }
}
