/*
 * A Method message asking the peer to run Method with Params. The main constructor assigns a fresh
 * GUID string as Id, so each call gets its own identifier. The parameterless constructor sets no
 * Id.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.Courier.Internals.Messages
{
    sealed internal class MethodMessage: Message
    {
        public string Id { get; set; }
        public string Method { get; set; }
        public override MessageType Msg => MessageType.Method;
        public IEnumerable<object> Params{ get; set; }

        internal MethodMessage(string method, IEnumerable<object> @params)
        {
            Id = System.Guid.NewGuid().ToString();
            Method = method;
            Params = @params;
        }

        internal MethodMessage() { }
    }
}
