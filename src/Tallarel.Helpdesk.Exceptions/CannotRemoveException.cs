/*
 * Carries the objects that block a removal and turns them into a displayable array through a
 * projection supplied by the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Exceptions
{
    public abstract class ACannotRemoveException : Exception
    {
        /// <summary>
        /// Untyped, so a handler can read the objects without knowing T.
        /// </summary>
        public IEnumerable LockObjects { get; protected set; }
        public abstract object Present();
    }

    public class CannotRemoveException<T> : ACannotRemoveException
    {
        private readonly Func<T, object> _present;

        public CannotRemoveException(IEnumerable<T> lockObjects, Func<T, object> present)
        {
            _present = present;
            this.LockObjects = lockObjects;
        }

        public override object Present()
        {
            // Casts each object back to T and applies the projection. With no objects, the result
            // is an empty array.
            return LockObjects.Cast<T>().Select(_present).ToArray();
        }

    }
}
