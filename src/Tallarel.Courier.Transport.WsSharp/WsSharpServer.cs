/*
 * Hosts a WebSocketSharp server on the configured endpoint and tracks a WsSharpConnection for each
 * session it accepts. Listen registers a factory at path "/" that WebSocketSharp calls for each
 * incoming session; the factory creates the connection, records it under _connectionsLock,
 * subscribes to its Disconnected event, raises NewConnection and returns the connection's
 * TransportService. A disconnected connection is removed, and the event is forwarded only when
 * that removal succeeds, which filters repeat reports. Dispose unsubscribes tracked connections
 * and stops the server.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Tallarel.Courier.Extensions;
using Tallarel.Courier.Transports;
using WebSocketSharp.Net;
using WebSocketSharp.Server;


namespace Tallarel.Courier.Transport.WsSharp
{
    /// <summary>
    /// Represents a WsSharpServer transport listener.
    /// </summary>
    public class WsSharpServer : ITransportServer
    {
        /// <inheritdoc />
        public event EventHandler<NewConnectionEventArgs>? NewConnection;

        /// <inheritdoc />
        public event EventHandler<DisconnectedEventArgs>? Disconnected;

        /// <inheritdoc />
        public IEnumerable<ITransportConnection> Connections
        {
            get
            {
                lock (_connectionsLock)
                {
                    // Returns a copy, so callers can enumerate while sessions are added or removed
                    // without holding the lock.
                    return _connections.ToArray();
                }
            }
        }

        private readonly List<WsSharpConnection> _connections;
        private readonly object _connectionsLock = new object();

        private readonly ICourierServerConfig _config;
        private readonly ICourierLogger _logger;
        private WebSocketServer? _wsServer;

        public WsSharpServer(ICourierServerConfig config, ICourierLogger logger)
        {
            _config = config;
            _logger = logger;
            _connections = new List<WsSharpConnection>();
        }

        /// <summary>
        /// Starts a WS connection listener. This effectively will force Courier to listen for incoming
        /// connections.
        /// </summary>
        public void Listen(X509Certificate2? certificate = null)
        {
            _wsServer = new WebSocketServer(_config.Endpoint);
            if (certificate != null)
            {
                // The certificate goes into the server's SSL configuration; the endpoint is still
                // taken from the config unchanged.
                _wsServer.SslConfiguration.ServerCertificate = certificate;
                _logger.Info($"Server using cert: [{certificate.FriendlyName}]");
            }
            _wsServer.AddWebSocketService("/", () =>
             {
                 var connection = new WsSharpConnection(_logger);

                 lock (_connectionsLock)
                 {
                     _connections.Add(connection);
                     // Subscribing under the lock keeps the list and the subscriptions in step
                     // with Dispose, which unsubscribes under the same lock.
                     connection.Disconnected += connection_Disconnected;
                 }

                 // Raised after the lock is released, so a slow handler does not hold up other
                 // sessions updating the list.
                 NewConnection?.Raise(this, new NewConnectionEventArgs
                 {
                     TransportConnection = connection
                 });

                 // WebSocketSharp uses the returned behavior for this session, which ties its
                 // callbacks to the connection recorded above.
                 return connection.Service;
             });
 
            _wsServer.Start();
        }

        private void connection_Disconnected(object sender, DisconnectedEventArgs args)
        {
            bool removed;

            lock (_connectionsLock)
            {
                // The cast holds because this handler is only subscribed to WsSharpConnection
                // instances.
                var connection = (WsSharpConnection) args.TransportConnection!;
                // For example, OnError then OnClose for one session: the first call removes the
                // connection and forwards; the second finds nothing and forwards nothing.
                if (removed = _connections.Contains(connection))
                    _connections.Remove(connection);
            }

            if (removed) Disconnected?.Raise(this, args);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Dispose before Listen does nothing.
            if (_wsServer != null)
            {
                lock (_connectionsLock)
                {
                    // Unsubscribing before Stop means closes caused by stopping reach neither
                    // connection_Disconnected nor this server's Disconnected event, and the list
                    // is left as it was.
                    _connections.ForEach(c => c.Disconnected -= connection_Disconnected);
                }
                _wsServer.Stop();
            }
        }
    }
}
