/*
 * Defines a cancellation exception with no message or data of its own.
 */
using System;

namespace Tallarel.Courier.Exceptions
{
    public class CallCanceledException : Exception { }
}
