/*
 * Exception, with or without a message, that signals forbidden access.
 */
using System;

namespace Tallarel.Helpdesk.Exceptions
{
    public class ForbiddenException : Exception
    {
        public ForbiddenException(string msg) : base(msg) { }
        public ForbiddenException() : base() { }
    }
}
