/*
 * Exception with no message, data or members of its own.
 */
namespace Tallarel.Helpdesk.EventBus.Exceptions
{
    using System;

    public class RespondNotRegisterException : Exception
    {
        public RespondNotRegisterException() { }
    }
}
