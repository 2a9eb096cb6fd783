/*
 * List wrapper guarded by a reader-writer lock. Add, Remove and RemoveAll take the write lock,
 * while enumeration holds the read lock for the whole life of the returned enumerator. Writers
 * therefore block until every open enumerator has been disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Tallarel.Courier.Extensions
{
    public class SafeCollection<T> : IEnumerable<T>
    {
        private readonly List<T> _inner = new List<T>();

        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        public void Add(T item)
        {
            _lock.EnterWriteLock();
            try
            {
                _inner.Add(item);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            // The read lock stays held until SafeEnumerator.Dispose, and foreach calls that for
            // you. Under the default no-recursion policy, calling Add or Remove, or starting a
            // second enumeration, on the same thread inside the loop throws
            // LockRecursionException.
            _lock.EnterReadLock();
            return new SafeEnumerator<T>(_inner.GetEnumerator(), _lock);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Remove(T item)
        {
            _lock.EnterWriteLock();
            try
            {
                _inner.Remove(item);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public int RemoveAll(Predicate<T> match)
        {
            _lock.EnterWriteLock();
            try
            {
                return _inner.RemoveAll(match);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }
    }
}
