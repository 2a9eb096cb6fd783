/*
 * The Connect message, which names the connecting client's type and version in a nested
 * ClientInfo. Its own Version is fixed at "0.0.1" for every instance. The parameterless
 * constructor leaves Client null until it is set.
 */
using System;

namespace Tallarel.Courier.Internals.Messages
{
    sealed internal class ConnectMessage : Message
    {
        public ClientInfo Client { get; set; }

        public override MessageType Msg => MessageType.Connect;

        public string Version => "0.0.1";

        internal ConnectMessage(string clientName, string clientVersion)
        {
            Client = new ClientInfo { Type = clientName, Version = clientVersion };
        }

        internal ConnectMessage() { }

        public class ClientInfo
        {
            public string Type { get; set; }
            public string Version { get; set; }
        }
    }
}
