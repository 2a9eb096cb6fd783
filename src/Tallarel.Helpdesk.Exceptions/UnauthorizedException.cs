/*
 * Exception, with or without a message, that signals an unauthorized request.
 */
using System;

namespace Tallarel.Helpdesk.Exceptions
{
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException(string msg) : base(msg) { }
        public UnauthorizedException() : base() { }
    }
}
