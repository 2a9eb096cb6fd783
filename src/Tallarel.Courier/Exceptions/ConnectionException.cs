/*
 * Exception for connection failures, built either from a message or by wrapping another exception
 * under a fixed explanatory message.
 */
using System;

namespace Tallarel.Courier.Exceptions
{
    public class ConnectionException: Exception
    {
        public ConnectionException(string message) : base(message) { }
        public ConnectionException(Exception innerException) : base("An error occurred while connecting. See inner exception for more details.", innerException) { }
        protected ConnectionException() { }
    }
}
