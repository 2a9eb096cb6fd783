using System;
using System.Threading.Tasks;
using Tallarel.Courier.Exceptions;
using Tallarel.Courier.Internals.Exceptions;
using Tallarel.Courier.Internals.Messages;
using Tallarel.Courier.Transports;

namespace Tallarel.Courier.Internals.Connections
{
    /// <summary>
    /// The client's side of a connection: it sends connect with the client's type and version and
    /// waits for the server to answer connected or failed.
    /// </summary>
    internal class ClientConnection : AbstractConnection<EventArgs>
    {
        private readonly TaskCompletionSource<bool> _handshake = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        internal ClientConnection(ITransportConnection transportConnection, ICourierLogger logger, ICourierClientConfig config, IMethodInvoker methodInvoker)
            : base(transportConnection, logger, config, methodInvoker, ConnectionState.Connecting)
        {
            Disconnected += (sender, args) => _handshake.TrySetException(new NotConnectedException());
        }

        /// <summary>
        /// Throws a ConnectionException when the server refuses the client, and a
        /// ConnectionTimeoutException when it does not answer within the connection timeout.
        /// </summary>
        internal void Handshake(string clientType, string clientVersion, int connectionTimeout)
        {
            Send(new ConnectMessage(clientType, clientVersion));
            if (Task.WaitAny(new Task[] { _handshake.Task }, connectionTimeout) < 0)
            {
                Close();
                throw new ConnectionTimeoutException();
            }

            if (_handshake.Task.IsFaulted)
            {
                throw _handshake.Task.Exception.InnerException;
            }
        }

        protected override void HandleHandshake(Message message)
        {
            switch (message)
            {
                case ConnectedMessage _:
                    RequireState(message, ConnectionState.Connecting);
                    State = ConnectionState.Connected;
                    OnHandshaked(EventArgs.Empty);
                    _handshake.TrySetResult(true);
                    break;
                case FailedMessage failed:
                    _handshake.TrySetException(new ConnectionException(failed.Error));
                    Close();
                    break;
                default:
                    throw new UnexpectedMessageException(message.Msg.ToString(), State.ToString());
            }
        }
    }
}
