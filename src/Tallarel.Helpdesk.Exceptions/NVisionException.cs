/*
 * Base exception that requires a message, plus a subclass with a fixed not-connected message.
 */
using System;

namespace Tallarel.Helpdesk.Exceptions
{
    public class NVisionException : Exception
    {
        public NVisionException(string message) : base(message) { }
    }

    /// <summary>
    /// A catch on NVisionException also catches this subclass.
    /// </summary>
    public class NVisionNotConnected : NVisionException
    {
        public NVisionNotConnected() : base("Tallarel nVision is not connected to Tallarel Helpdesk")
        {
        }
    }
}
