/*
 * Keeps a shared, lock-guarded list of context types. InvokeOnAllContext builds a new instance of
 * each registered type with its parameterless constructor, resolves a T from it, runs the action
 * and disposes the instance, even when the action throws.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.nVision.Web.CourierApi
{
    public static class CourierContextMemo
    {
        private static readonly List<Type> _contextTypes = new List<Type>();

        public static void Register<T>(bool undo) where T : ICourierContext
        {
            lock (_contextTypes)
            {
                if (undo)
                {
                    // Removes only the first matching entry, so a type added twice stays
                    // registered once.
                    _contextTypes.Remove(typeof(T));
                    return;
                }
                _contextTypes.Add(typeof(T));
            }
        }

        public static void InvokeOnAllContext<T>(Action<T> action)
        {
            lock (_contextTypes)
                foreach (Type type in _contextTypes)
                {
                    ICourierContext context = (ICourierContext)Activator.CreateInstance(type);
                    try
                    {
                        action(context.Resolve<T>());
                    }
                    finally
                    {
                        context.Dispose();
                    }
                }
        }
    }
}
