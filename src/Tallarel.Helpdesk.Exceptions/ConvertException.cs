/*
 * Exception without a message, whose type alone signals a failed conversion.
 */
using System;

namespace Tallarel.Helpdesk.Exceptions
{
    public class ConvertException : Exception
    {
        public ConvertException() : base() { }
    }
}
