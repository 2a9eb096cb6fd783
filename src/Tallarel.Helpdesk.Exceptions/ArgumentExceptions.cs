/*
 * Defines argument exceptions whose message starts with the name of the generic type. They sit
 * under two abstract bases, so callers can catch either family without naming T.
 */
using System;

namespace Tallarel.Helpdesk.Exceptions
{
    public abstract class ArgumentExceptions : Exception
    {
        protected ArgumentExceptions() : base()
        {
        }

        protected ArgumentExceptions(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// ArgumentNullExceptions derives from ArgumentExceptions, so catching ArgumentExceptions also
    /// catches the null cases.
    /// </summary>
    public abstract class ArgumentNullExceptions : ArgumentExceptions
    {
        protected ArgumentNullExceptions() : base()
        {
        }

        protected ArgumentNullExceptions(string message) : base(message)
        {
        }
    }

    public sealed class ArgumentException<T> : ArgumentExceptions
    {
        /// <summary>
        /// For T = Ticket and message "empty", the message becomes "TicketArgumentException:
        /// empty".
        /// </summary>
        public ArgumentException(string message) : base(string.Format("{0}ArgumentException: {1}", typeof(T).Name, message)) { }
    }

    public sealed class ArgumentNullException<T> : ArgumentNullExceptions
    {
        public ArgumentNullException(string message) : base(string.Format("{0}ArgumentNullException: {1}", typeof(T).Name, message)) { }
    }
}
