/*
 * Represents one server-side WebSocket session and turns WebSocketSharp's per-session callbacks
 * into Courier events. Each WsSharpConnection creates its own nested TransportService, a
 * WebSocketBehavior whose OnMessage, OnClose and OnError overrides raise the owning connection's
 * MessageReceived and Disconnected events. Send, Close and IsAlive all act through the service's
 * Context.WebSocket, so they work only once WebSocketSharp has bound that service to a session. No
 * flag limits Disconnected to one raise here; OnError and OnClose each raise it, and the server
 * filters repeats.
 */
using System;
using Tallarel.Courier.Extensions;
using Tallarel.Courier.Transports;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Tallarel.Courier.Transport.WsSharp
{
    internal class WsSharpConnection : ITransportConnection
    {
        private readonly ICourierLogger _logger;
        /// <summary>
        /// Made once in the constructor and handed to WebSocketSharp as this session's behavior;
        /// the private setter keeps the connection and service paired.
        /// </summary>
        internal TransportService Service { get; private set; }

        /// <inheritdoc />
        public event EventHandler<MessageReceivedEventArgs>? MessageReceived;

        /// <inheritdoc />
        public event EventHandler<DisconnectedEventArgs>? Disconnected;

        internal WsSharpConnection(ICourierLogger logger)
        {
            _logger = logger;
            // Passing this lets the service's callbacks raise this connection's events.
            Service = new TransportService(this, logger);
        }

        /// <summary>
        /// Represents the websocket server service that allows
        /// reception of WebSocket-specific callbacks.
        /// </summary>
        internal class TransportService : WebSocketBehavior
        {
            private readonly WsSharpConnection _connection;
            private readonly ICourierLogger _logger;

            public TransportService(WsSharpConnection connection, ICourierLogger logger)
            {
                _connection = connection;
                _logger = logger;
            }

            /// <summary>
            /// Called when <see cref="WebSocketBehavior"/> gets a message.
            /// </summary>
            /// <param name="e">
            /// A <see cref="MessageEventArgs"/> that represents the event data.
            /// </param>
            protected override void OnMessage(MessageEventArgs e)
            {
                // When the service was built without a connection, the event is skipped but the
                // base handler still runs.
                if (_connection != null)
                {
                    // The sender is the service; listeners reach the connection through
                    // TransportConnection instead.
                    _connection.MessageReceived?.Raise(this, new MessageReceivedEventArgs
                    {
                        TransportConnection = _connection,
                        Message = e.Data
                    });
                }
                
                base.OnMessage(e);
            }

            protected override void OnClose(CloseEventArgs e)
            {
                if (_connection != null)
                {
                    // Error is null for a normal close, which separates it from OnError, which
                    // passes the error message.
                    _connection.Disconnected?.Raise(this, new DisconnectedEventArgs
                    {
                        Error = null,
                        TransportConnection = _connection
                    });
                }

                base.OnClose(e);
            }

            protected override void OnError(ErrorEventArgs e)
            {
                _logger.Error("WebSocket WsSharpConnection exception", e.Exception);

                if (_connection != null)
                {
                    // The error is reported as a disconnection, so listeners see both an error and
                    // a later close as Disconnected events.
                    _connection.Disconnected?.Raise(this, new DisconnectedEventArgs
                    {
                        Error = e.Message, 
                        TransportConnection = _connection
                    });
                }

                base.OnError(e);
            }
        }

        /// <summary>
        /// Reads the session's socket through Context, which WebSocketSharp supplies when it binds
        /// the service to a session.
        /// </summary>
        public bool IsAlive => Service.Context.WebSocket.IsAlive;

        /// <summary>
        /// Sends a message through the connection.
        /// </summary>
        /// <param name="data">The message to send</param>
        public void Send(string data)
        {
            Service.Context.WebSocket.Send(data);
        }

        /// <summary>
        /// Closes the connection by closing the WebSocket connection.
        /// </summary>
        public void Close()
        {
            _logger.Info($"{GetType().Name}.Close() has been called.");
            // Closing the socket leads WebSocketSharp to call OnClose above, which raises
            // Disconnected.
            Service.Context.WebSocket.Close();
        }
    }
}
