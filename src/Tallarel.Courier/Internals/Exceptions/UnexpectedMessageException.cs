/*
 * Reports a message that arrived in a connection state unable to handle it. One overload names
 * only the state; the other also lists the states that would be allowed.
 */
using System;

namespace Tallarel.Courier.Internals.Exceptions
{
    public class UnexpectedMessageException: Exception
    {
        public UnexpectedMessageException(string messageType, string state) : base($"Message of type {messageType} cannot be handled in state {state}") { }

        public UnexpectedMessageException(string messageType, string state, string allowedStates) : base($"Handling message of type {messageType} requires following states: {allowedStates}, was: {state}") { }
    }
}
