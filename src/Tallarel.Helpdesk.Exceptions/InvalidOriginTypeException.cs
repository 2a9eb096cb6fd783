/*
 * Exception without a message, whose type alone marks an invalid origin type.
 */
using System;

namespace Tallarel.Helpdesk.Exceptions
{
    public class InvalidOriginTypeException : Exception
    {
        public InvalidOriginTypeException() : base() { }
    }
}
