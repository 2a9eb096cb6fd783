/*
 * Base for background hosts that call Work over and over on a thread-pool task. Between rounds the
 * loop waits on a named GlobalSignalEvent, which Signal sets, or until WaitTimeout passes. Derived
 * types supply Work and WaitTimeout. Stop cancels the loop and yields its task.
 */
using Tallarel.nVision.Web.DomainCore.Host;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.Core.Infra.Helper
{
    public abstract class TaskHostDisposableWithGlobalSignal : TaskHostDisposable
    {
        private readonly CancellationTokenSource _cancellationTokenSource = new();
        private readonly GlobalSignalEvent _signalEvent;

        protected TaskHostDisposableWithGlobalSignal(string signalEventName)
        {
            _signalEvent = new GlobalSignalEvent(true, signalEventName);
        }

        public abstract TimeSpan WaitTimeout { get; }

        private Task? _workLoopSafe;

        private bool _isRunning = false;

        public override bool IsRunning => _isRunning;

        public bool IsCancellationRequested => _cancellationTokenSource.IsCancellationRequested;

        public CancellationToken CancellationToken => _cancellationTokenSource.Token;

        public override void Start()
        {
            // Start returns at once. The loop's task is stored from inside the pool task.
            _ = Task.Run(() => _workLoopSafe = WorkLoopSafe(), CancellationToken);
        }

        private async Task WorkLoopSafe()
        {
            _isRunning = true;

            // A zero timeout throws inside the async method, so the loop task faults before any
            // Work runs.
            if (WaitTimeout == TimeSpan.Zero)
            {
                throw new ArgumentException(nameof(WaitTimeout));
            }

            while (!IsCancellationRequested)
            {
                try
                {
                    // True means more work is ready. Work repeats without waiting until it returns
                    // false or cancellation is requested.
                    bool isNextWardWorkIteration = await Work();

                    while (isNextWardWorkIteration && !IsCancellationRequested)
                    {
                        isNextWardWorkIteration = await Work();
                    }
                }
                catch (OperationCanceledException) { continue; }
                catch (Exception ex) { Exception(ex); }

                // No token is passed here. After Stop, the loop may finish this wait before it
                // sees the cancellation.
                if (!_cancellationTokenSource.IsCancellationRequested)
                {
                    _ = _signalEvent.WaitOne(WaitTimeout);
                }
            }

            // Reached only once cancellation ends the outer loop. PostWorkLoop runs after the flag
            // is cleared.
            _isRunning = false;
            PostWorkLoop();
        }

        /// <summary>
        /// Lazy iterator: cancellation happens only when the caller enumerates it.
        /// </summary>
        public override IEnumerable<Task> Stop()
        {
            _cancellationTokenSource.Cancel();

            yield return _workLoopSafe!;
        }

        public void Signal()
        {
            _ = _signalEvent.Set();
        }

        public abstract Task<bool> Work();

        protected virtual void PostWorkLoop() { }

        /// <summary>
        /// Receives every exception from Work except cancellation, and the loop keeps running
        /// afterward.
        /// </summary>
        protected virtual void Exception(Exception ex) { }
    }
}
