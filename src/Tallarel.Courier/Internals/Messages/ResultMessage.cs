/*
 * A Result message tied to a call by Id, holding a result or error details. Given an exception,
 * Error keeps only its Message and FullException its ToString text; otherwise both stay null.
 */
using System;

namespace Tallarel.Courier.Internals.Messages
{
    sealed internal class ResultMessage: Message
    {
        public string Id { get; set; }
        public string Error { get; set; }
        public string FullException { get; set; }
        public object Result { get; set; }
        public override MessageType Msg => MessageType.Result;

        internal ResultMessage(string id, object result, Exception ex = null)
        {
            Id = id;
            Result = result;
            Error = ex != null ? ex.Message : null;
            FullException = ex != null ? ex.ToString() : null;
        }

        internal ResultMessage() { }
    }
}
