/*
 * A Failed message carrying an Error text, given to the constructor or assigned later through its
 * setter.
 */
using Tallarel.Courier.Exceptions;

namespace Tallarel.Courier.Internals.Messages
{
    sealed internal class FailedMessage: Message
    {
        public string Error { get; set; }

        public override MessageType Msg => MessageType.Failed;

        internal FailedMessage(string error)
        {
            Error = error;
        }

        internal FailedMessage() { }
    }
}
