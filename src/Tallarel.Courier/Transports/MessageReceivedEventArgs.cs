/*
 * Carries one received text message and the transport connection it arrived on.
 */
using System;

namespace Tallarel.Courier.Transports
{
    public class MessageReceivedEventArgs : EventArgs
    {
        public string Message { get; set; }

        public ITransportConnection TransportConnection { get; set; }
    }
}
