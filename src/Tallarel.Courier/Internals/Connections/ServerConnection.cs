/*
 * Completes the server half of the handshake. HandleHandshake accepts only a connect message,
 * records the client's type and version from it, moves to Connected, answers with connected, logs
 * the client and raises Handshaked.
 */
using System;
using Tallarel.Courier.Internals.Exceptions;
using Tallarel.Courier.Internals.Messages;
using Tallarel.Courier.Transports;

namespace Tallarel.Courier.Internals.Connections
{
    /// <summary>
    /// The server's side of a connection: it waits for the client's connect message, answers
    /// connected, and is then ready for calls both ways.
    /// </summary>
    internal class ServerConnection : AbstractConnection<EventArgs>
    {
        internal ServerConnection(ITransportConnection transportConnection, ICourierLogger logger, ICourierServerConfig config, IMethodInvoker methodInvoker)
            : base(transportConnection, logger, config, methodInvoker, ConnectionState.Connecting)
        {
        }

        public string ClientType { get; private set; }

        public string ClientVersion { get; private set; }

        protected override void HandleHandshake(Message message)
        {
            // Any other message during the handshake ends in an UnexpectedMessageException naming
            // the message kind and the current state.
            if (!(message is ConnectMessage connect))
            {
                throw new UnexpectedMessageException(message.Msg.ToString(), State.ToString());
            }

            RequireState(message, ConnectionState.Connecting);
            ClientType = connect.Client.Type;
            ClientVersion = connect.Client.Version;
            // State becomes Connected before connected is sent and before Handshaked is raised, so
            // anything reacting to either already sees a connected state.
            State = ConnectionState.Connected;
            Send(new ConnectedMessage());
            Logger.Info($"Courier client {ClientType} {ClientVersion} connected.");
            OnHandshaked(EventArgs.Empty);
        }
    }
}
