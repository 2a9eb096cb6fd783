/*
 * Holds one group's async worker: a semaphore that starts at zero and serves as a wake-up signal,
 * a running flag and the worker task. Each Signal adds one permit, so signals sent before a wait
 * are not lost. Wait completes when a permit is available or when the timeout elapses, which gives
 * a false result inside the task. Stop only clears the flag.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.Core.Infra.EventBus.Internals
{
    internal class TaskInfo<THandlerGroup> : ITaskInfo where THandlerGroup : Enum
    {
        private readonly SemaphoreSlim _signalSemaphore = new SemaphoreSlim(0);
        private Task _worker;

        public THandlerGroup Group { get; private set; }
        public Task Worker => _worker;
        public bool IsRunning { get; private set; }

        public TaskInfo(THandlerGroup @group)
        {
            IsRunning = false;
            Group = @group;
        }

        public void Signal()
        {
            _signalSemaphore.Release();
        }

        public Task Wait(int waitTimeoutMs, CancellationToken cancellationToken)
        {
            return _signalSemaphore.WaitAsync(waitTimeoutMs, cancellationToken);
        }

        public void Start(Func<THandlerGroup, ITaskInfo, Task> worker)
        {
            IsRunning = true;
            Task.Run(() => _worker = worker(Group, this));
        }

        public void Stop()
        {
            IsRunning = false;
        }
    }
}
