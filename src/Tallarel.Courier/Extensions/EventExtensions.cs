/*
 * Null-safe raise helpers: with no subscribers the delegate is null and the call does nothing.
 * DebuggerStepThrough keeps the debugger from stepping into them.
 */
using System;
using System.Diagnostics;

namespace Tallarel.Courier.Extensions
{
    public static class EventExtensions
    {
        [DebuggerStepThrough]
        public static void Raise<T>(this EventHandler<T> handler, object sender, T args)
        {
            handler?.Invoke(sender, args);
        }
        [DebuggerStepThrough]
        public static void Raise(this EventHandler handler, object sender, EventArgs args)
        {
            handler?.Invoke(sender, args);
        }
    }
}
