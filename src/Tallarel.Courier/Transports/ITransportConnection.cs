using System;

namespace Tallarel.Courier.Transports
{
    /// <summary>
    /// One open connection of a transport, carrying text messages.
    /// </summary>
    public interface ITransportConnection
    {
        event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Raised when the connection closes or fails; Error holds the failure, if any.
        /// </summary>
        event EventHandler<DisconnectedEventArgs> Disconnected;

        void Send(string message);

        void Close();
    }
}
