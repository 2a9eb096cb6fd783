/*
 * Carries a server-side invocation error: the message gets a fixed "Invoke error exception: "
 * prefix, and the optional full exception text is kept in RpcFullException and appended by
 * ToString.
 */
using System;

namespace Tallarel.Courier.Exceptions
{
    /// <summary>
    /// An invocation exception occurred on the server side.
    /// </summary>
    public class InvokeErrorException: Exception
    {
        public InvokeErrorException(string message, string fullException = null) : base($"Invoke error exception: {message}")
        {
            RpcFullException = fullException;
        }

        public string RpcFullException { get; private set; }

        public override string ToString()
        {
            return Message + " - " + RpcFullException;
        }
    }
}
