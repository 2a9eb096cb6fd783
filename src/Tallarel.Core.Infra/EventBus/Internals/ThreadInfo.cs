/*
 * Pairs a dedicated thread with its group, a zero-count semaphore used as a wake-up signal and a
 * running flag. Wait blocks until Signal has released a permit, the timeout passes or the token is
 * cancelled, and it discards whether a signal arrived.
 */
using System;
using System.Threading;

namespace Tallarel.Core.Infra.EventBus.Internals
{
    internal class ThreadInfo<THandlerGroup> : IThreadInfo where THandlerGroup : Enum
    {
        private readonly SemaphoreSlim _signalSemaphore = new SemaphoreSlim(0);

        private readonly THandlerGroup _group;
        private readonly Thread _worker;

        public Thread Worker => _worker;
        public bool IsRunning { get; private set; }

        public ThreadInfo(Thread thread, THandlerGroup group)
        {
            IsRunning = false;
            _group = group;
            _worker = thread;
        }

        public object Group => _group;

        public void Signal()
        {
            _signalSemaphore.Release();
        }

        public void Wait(int waitTimeoutMs, CancellationToken cancellationToken)
        {
            _signalSemaphore.Wait(waitTimeoutMs, cancellationToken);
        }

        public void Start()
        {
            IsRunning = true;

            // The thread receives this object as its start argument, so it must have been created
            // with a parameterized start delegate. Starting it a second time throws.
            _worker.Start(this);
        }

        public void Stop()
        {
            IsRunning = false;
        }
    }
}
