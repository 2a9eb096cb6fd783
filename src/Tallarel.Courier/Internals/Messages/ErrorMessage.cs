/*
 * An Error message carrying a Reason string; the parameterless constructor leaves Reason null
 * until set.
 */
namespace Tallarel.Courier.Internals.Messages
{
    sealed internal class ErrorMessage : Message
    {
        public override MessageType Msg => MessageType.Error;
        public string Reason { get; set; }

        internal ErrorMessage(string reason)
        {
            Reason = reason;
        }

        internal ErrorMessage() { }
    }
}
