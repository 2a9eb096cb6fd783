using System;

namespace Tallarel.Courier.Transports
{
    /// <summary>
    /// The client end of a transport: it opens the connection to the configured endpoint.
    /// </summary>
    public interface ITransportClientConnection : ITransportConnection
    {
        /// <summary>
        /// Raised once the connection is open and its handlers are attached.
        /// </summary>
        event EventHandler Connecting;

        bool IsAlive { get; }

        /// <summary>
        /// Returns once the connection is open; throws a ConnectionException when it cannot be.
        /// </summary>
        void Connect();
    }
}
