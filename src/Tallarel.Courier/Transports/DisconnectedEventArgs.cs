using System;

namespace Tallarel.Courier.Transports
{
    /// <summary>
    /// Error is null when the connection was closed, and holds the failure text when it broke.
    /// </summary>
    public class DisconnectedEventArgs : EventArgs
    {
        public string Error { get; set; }

        public ITransportConnection TransportConnection { get; set; }
    }
}
