/*
 * In-process version of the signal host. It waits on a SemaphoreSlim, so waking does not depend on
 * a named event. The work loop and Stop behave as in the global-signal host. Waiting between
 * rounds also observes the cancellation token, so Stop interrupts a pending wait. Each Signal adds
 * one count. Signals sent during Work therefore let that many later waits return at once.
 */
using Tallarel.nVision.Web.DomainCore.Host;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.Core.Infra.Helper
{
    public abstract class TaskHostDisposableWithSignal : TaskHostDisposable
    {
        /// <summary>
        /// Starts at zero, so the first wait blocks until Signal is called or the timeout ends.
        /// </summary>
        private readonly SemaphoreSlim _signalSemaphore = new(0);
        private readonly CancellationTokenSource _cancellationTokenSource = new();

        public abstract TimeSpan WaitTimeout { get; }

        private Task? _workLoopSafe;

        private bool _isRunning = false;

        public override bool IsRunning => _isRunning;

        public bool IsCancellationRequested => _cancellationTokenSource.IsCancellationRequested;

        public CancellationToken CancellationToken => _cancellationTokenSource.Token;

        public override void Start()
        {
            _ = Task.Run(() => _workLoopSafe = WorkLoopSafe(), CancellationToken);
        }

        private async Task WorkLoopSafe()
        {
            _isRunning = true;

            if (WaitTimeout == TimeSpan.Zero)
            {
                throw new ArgumentException(nameof(WaitTimeout));
            }

            while (!IsCancellationRequested)
            {
                try
                {
                    bool isNextWardWorkIteration = await Work();

                    // True keeps Work running back to back until it returns false or cancellation
                    // is requested.
                    while(isNextWardWorkIteration && !_cancellationTokenSource.IsCancellationRequested)
                    {
                        isNextWardWorkIteration = await Work();
                    }
                }
                catch (OperationCanceledException) { continue; }
                catch (Exception ex) { Exception(ex); }

                try
                {
                    // A timeout returns false, and the result is ignored. A cancellation is
                    // caught, and the while condition then ends the loop.
                    await _signalSemaphore.WaitAsync(WaitTimeout, _cancellationTokenSource.Token);
                }
                catch (OperationCanceledException) { }
            }

            _isRunning = false;
            PostWorkLoop();
        }

        public override IEnumerable<Task> Stop()
        {
            _cancellationTokenSource.Cancel();

            yield return _workLoopSafe!;
        }

        public void Signal()
        {
            // Counts add up with no practical cap, so repeated signals are not merged into one.
            _ = _signalSemaphore.Release();
        }

        public abstract Task<bool> Work();

        protected virtual void PostWorkLoop() { }

        protected virtual void Exception(Exception ex) { }
    }
}
