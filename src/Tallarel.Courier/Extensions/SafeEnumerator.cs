/*
 * Forwards iteration to an inner enumerator and, on Dispose, exits a read lock the caller already
 * holds. It must be disposed exactly once and on the thread that took the lock, because
 * ExitReadLock throws when that thread holds no read lock. The inner enumerator itself is not
 * disposed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Tallarel.Courier.Extensions
{
    public class SafeEnumerator<T> : IEnumerator<T>
    {
        private readonly IEnumerator<T> _inner;
        private readonly ReaderWriterLockSlim _lock;

        public SafeEnumerator(IEnumerator<T> inner, ReaderWriterLockSlim @lock)
        {
            _inner = inner;
            _lock = @lock;
        }

        public T Current => _inner.Current;

        object IEnumerator.Current => Current;

        public void Dispose()
        {
            _lock.ExitReadLock();
        }

        public bool MoveNext()
        {
            return _inner.MoveNext();
        }

        public void Reset()
        {
            _inner.Reset();
        }
    }
}
