/*
 * A Ping message whose constructor always assigns a new GUID string as Id, so every ping is
 * distinct.
 */
using System;

namespace Tallarel.Courier.Internals.Messages
{
    sealed internal class PingMessage : Message
    {
        public string Id { get; set; }
        public override MessageType Msg => MessageType.Ping;

        internal PingMessage()
        {
            Id = System.Guid.NewGuid().ToString();
        }
    }
}
