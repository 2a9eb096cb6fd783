/*
 * Generic layer over AbstractConnection that adds a Handshaked event typed by
 * THandshakedEventArgs. The base constructor receives the transport, logger, config and invoker
 * first; only then does this constructor store the given initial ConnectionState. Subclasses call
 * OnHandshaked to raise the event through the Raise extension.
 */
using System;
using Tallarel.Courier.Extensions;
using Tallarel.Courier.Internals.Exceptions;
using Tallarel.Courier.Internals.Messages;
using Tallarel.Courier.Transports;
using Tallarel.Courier.Internals.Rpc;

namespace Tallarel.Courier.Internals.Connections
{
    abstract internal class AbstractConnection<THandshakedEventArgs> : AbstractConnection, IConnection<THandshakedEventArgs>, IConnection
    {
        public event EventHandler<THandshakedEventArgs> Handshaked;

        internal AbstractConnection(ITransportConnection transportConnection, ICourierLogger logger, ICourierBaseConfig config, IMethodInvoker methodInvoker, ConnectionState initialState) : base(transportConnection, logger, config, methodInvoker)
        {
            State = initialState;
        }

        protected void OnHandshaked(THandshakedEventArgs args)
        {
            Handshaked.Raise(this, args);
        }
    }
}
