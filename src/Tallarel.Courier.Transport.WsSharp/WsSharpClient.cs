/*
 * Wraps a WebSocketSharp client socket so a caller can connect to the configured endpoint, send
 * text, and learn of received messages and of a disconnection through events. Connect builds a new
 * socket, calls its Connect, and turns any error reported before the socket opens into a thrown
 * ConnectionException. When the socket opens, the open handler attaches the message, close and
 * error handlers and then raises Connecting. The close handler and the error handler used after
 * opening share _disconnectedEventEmitted, so Disconnected is raised at most once per open. Send
 * and IsAlive expect Connect to have run first.
 */
using System;
using Tallarel.Courier.Exceptions;
using Tallarel.Courier.Extensions;
using Tallarel.Courier.Transports;
using WebSocketSharp;

namespace Tallarel.Courier.Transport.WsSharp
{
    /// <summary>
    /// Represents the transport to connect to the ServerPush. Implements the WebSocketSharp transport.
    /// <see cref="WebSocket"/>
    /// </summary>
    public class WsSharpClient : ITransportClientConnection
    {
        public event EventHandler<MessageReceivedEventArgs>? MessageReceived;

        public event EventHandler<DisconnectedEventArgs>? Disconnected;

        public event EventHandler? Connecting;

        private WebSocket? _socket;

        private readonly ICourierClientConfig _config;

        private readonly ICourierLogger _logger;

        /// <summary>
        /// Set by whichever of the close or post-open error handlers raises Disconnected first, so
        /// the other one stays silent; reset to false on each open.
        /// </summary>
        private bool _disconnectedEventEmitted;
       
        public WsSharpClient(ICourierClientConfig config, ICourierLogger logger)
        {
            _config = config;
            _logger = logger;
        }

        /// <summary>
        /// Gets a value indicating whether the connection is alive (Ping/pong).
        /// </summary>
        public bool IsAlive => _socket!.IsAlive;

        /// <summary>
        /// Sends a message through the connection.
        /// </summary>
        /// <param name="message">The message to send</param>
        public void Send(string message)
        {
            // _socket is only assigned in Connect, so calling Send before Connect throws a
            // NullReferenceException.
            _socket!.Send(message);
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Close()
        {
            _logger.Info($"{GetType().Name}.Close() has been called");
            // The null-conditional call means Close before Connect only writes the log line.
            _socket?.Close();
        }

        /// <summary>
        /// Connects to the specified endpoint.
        /// </summary>
        public void Connect()
        {
            // Captured by the connection-time error handler and checked once _socket.Connect() has
            // returned.
            Exception? connectionException = null;
            _socket = new WebSocket(_config.Endpoint);

            // Active only until the open handler removes it; if the error event carries no
            // exception, the error message is wrapped in a new ConnectionException instead.
            EventHandler<ErrorEventArgs>? onErrorWhileConnecting = (sender, args) =>
            {
                _logger.Error("WebSocket WsSharpClient exception during connection", args.Exception);
                connectionException = args.Exception ?? new ConnectionException(args.Message);
            };
            _socket.OnError += onErrorWhileConnecting;

            _socket.OnOpen += (sender, args) =>
            {
                // Each Connect makes a new socket, so the flag is cleared to let this open report
                // its own disconnection.
                _disconnectedEventEmitted = false;
                // Message and close handlers are attached inside the open handler, so they are
                // only added once the socket has actually opened.
                _socket!.OnMessage += (localSender, localArgs) => MessageReceived?.Raise(this, new MessageReceivedEventArgs
                {
                    Message = localArgs.Data,
                    TransportConnection = this
                });

                _socket.OnClose += (localSender, localArgs) =>
                {
                    // For example, an error followed by a close: the error handler raises
                    // Disconnected with its message and sets the flag, so this close adds no
                    // second event; a plain close reports Error as null.
                    if (!_disconnectedEventEmitted)
                    {
                        Disconnected?.Raise(this, new DisconnectedEventArgs
                        {
                            Error = null,
                            TransportConnection = this
                        });
                        _disconnectedEventEmitted = true;
                    }
                };

                // Remove error handler used until connecting data is emitted.
                _socket.OnError -= onErrorWhileConnecting;
                // After opening, errors are no longer thrown from Connect; they are logged and
                // reported as a disconnection carrying the error message.
                _socket.OnError += (localSender, localArgs) =>
                 {
                     _logger.Error("WebSocket WsSharpClient exception: " + localArgs.Message, localArgs.Exception);

                     if (!_disconnectedEventEmitted)
                     {
                         Disconnected?.Raise(this, new DisconnectedEventArgs
                         {
                             Error = localArgs.Message,
                             TransportConnection = this
                         });

                         _disconnectedEventEmitted = true;
                     }
                 };
                // Raised last, so any listener already has the message, close and error handlers
                // in place.
                Connecting?.Raise(this, EventArgs.Empty);
            };

            _socket.Connect();

            // Only errors raised before opening set connectionException; the captured exception is
            // wrapped even if it is already a ConnectionException.
            if (connectionException != null)
            {
                throw new ConnectionException(connectionException);
            }
        }
    }
}
