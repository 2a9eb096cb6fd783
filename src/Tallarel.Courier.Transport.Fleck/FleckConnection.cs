/*
 * Wraps one Fleck WebSocket connection as a transport connection. The constructor hooks the
 * socket's message, close and error callbacks and re-raises them as MessageReceived and
 * Disconnected events. Send blocks until the socket's asynchronous send finishes and turns any
 * failure into a TransportSendException.
 */
using System;
using System.Linq;
using Tallarel.Courier.Exceptions;
using Tallarel.Courier.Extensions;
using Tallarel.Courier.Transports;
using Fleck;

namespace Tallarel.Courier.Transport.Fleck
{
    internal class FleckConnection : ITransportConnection
    {
        private readonly ICourierLogger          _logger;
        private readonly IWebSocketConnection    _socket;

        public   event EventHandler<DisconnectedEventArgs>    Disconnected;
        public   event EventHandler<MessageReceivedEventArgs> MessageReceived;

        internal FleckConnection(IWebSocketConnection socket, ICourierLogger logger)
        {
            _socket    = socket;
            _logger    = logger;

            // The callbacks are set here in the constructor, so any handler attached to these
            // events afterwards receives later socket activity.
            _socket.OnMessage = message => MessageReceived.Raise(this, new MessageReceivedEventArgs { Message   = message });
            
            _socket.OnClose   = ()      => Disconnected.Raise   (this, new DisconnectedEventArgs ());
            // An error is logged and also reported as a disconnect carrying the exception's
            // message in Error; a normal close leaves Error unset.
            _socket.OnError   = exception =>
            {
                _logger.Error("WebSocket FleckConnection exception", exception);
                Disconnected.Raise(this, new DisconnectedEventArgs { Error = exception.Message });
            };
        }

        public void Close()
        {
            _logger.Debug($"{GetType().Name}.Close() has been called.");
            _socket.Close();
        }

        public void Send(string message)
        {
            try
            {
                // Wait makes Send synchronous, and a faulted send task surfaces here as an
                // AggregateException.
                _socket.Send(message).Wait();
            }
            catch (AggregateException e)
            {
                // Only the first inner exception is wrapped, so callers see the socket's own error
                // rather than the aggregate around it.
                throw new TransportSendException(e.InnerExceptions.First());
            }
            catch (Exception e)
            {
                throw new TransportSendException(e);
            }
        }
    }
}
