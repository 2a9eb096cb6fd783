 using System;

namespace Tallarel.Courier.Exceptions
{
    /// <summary>
    /// See inner exception for more details why the sending failed.
    /// </summary>
    public class TransportSendException: Exception
    {
        /// <summary>
        /// Reuses the inner message; ex must not be null or building the message throws.
        /// </summary>
        public TransportSendException(Exception ex) : base(ex.Message, ex) { }
    }
}
