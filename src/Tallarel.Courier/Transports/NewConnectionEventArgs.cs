/*
 * Event payload that exposes one ITransportConnection through a settable property.
 */
using System;

namespace Tallarel.Courier.Transports
{
    public class NewConnectionEventArgs : EventArgs
    {
        public ITransportConnection TransportConnection { get; set; }
    }
}
