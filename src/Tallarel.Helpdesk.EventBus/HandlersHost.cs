/*
 * Runs the event pipeline on one background thread between Start and Stop. Each pass fans out one
 * bus event and then runs one handler event, each in its own container scope with a fresh
 * persistence context. When a pass finds no work, the thread sleeps on a named auto-reset handle
 * until WaitTimeout elapses or the handle is set by EventBus.StartEventProcessing or by Stop.
 * Errors are logged as fatal and the loop goes on.
 */
using Tallarel.Helpdesk.EventBus.Internals;

namespace Tallarel.Helpdesk.EventBus
{
    using System;
    using System.Threading;
    using Tallarel.nVision.Web.DomainCore.Logging;
    using Tallarel.Helpdesk.EventBus.Serialization;

    public class HandlersHost : IDisposable
    {
        private readonly IBootstrapper _bootstrapper;
        private readonly IEventBusConfig _config;
        private readonly HandlersEngine _handlersEngine;
        private readonly EventWaitHandle _signal;
        private readonly ILogger _logger;

        private Thread _workerThread;
        private bool _threadRunning;

        public HandlersHost(IBootstrapper bootstrapper, IEventBusConfig config, ILoggerFactory loggerFactory, IDomainEventSerializer serializer)
        {
            _bootstrapper = bootstrapper;
            _config = config;
            _logger = loggerFactory.Get("EventBus");
            _handlersEngine = new HandlersEngine(_bootstrapper, _logger, serializer);

            // The handle is created already set, so the first wait returns at once.
            _signal = new EventWaitHandle(true, EventResetMode.AutoReset, GetType().AssemblyQualifiedName);
        }

        public void Dispose()
        {
            if (_threadRunning)
            {
                Stop();
            }
        }

        public void Start()
        {
            _threadRunning = true;
            _workerThread = new Thread(WorkLoopSafe);
            _workerThread.Start();
        }

        /// <summary>
        /// Clearing the flag and setting the handle wakes a sleeping worker, which sees the flag
        /// and exits, and Join then waits for the current pass to finish. Calling Stop before Start
        /// throws because no thread exists yet.
        /// </summary>
        public void Stop()
        {
            _threadRunning = false;

            _signal.Set();
            _workerThread.Join();
        }

        private void WorkLoopSafe()
        {
            while (_threadRunning)
            {
                bool isEventProcessed = false;
                try {
                    isEventProcessed = ProcessEvents();
                }
                catch (Exception ex)
                {
                    _logger.Fatal(ex, $"Error in {GetType().Name} main WorkLoop. _threadRunning={_threadRunning}");
                }

                // After a pass that did work, the loop runs again without waiting and drains a
                // backlog one item per step.
                if (!isEventProcessed && _threadRunning)
                {
                    _signal.WaitOne(_config.WaitTimeout);
                }
            }
        }

        private bool ProcessEvents()
        {
            bool result;
            using (_bootstrapper.BeginScope())
            {
                using (var context = _bootstrapper.CreateEventsPersistenceContext())
                {
                    result = _handlersEngine.TryProcessEvent(context);
                }
            }
            using (_bootstrapper.BeginScope())
            {
                using (var context = _bootstrapper.CreateEventsPersistenceContext())
                {
                    // The |= keeps the result true if either step consumed a row.
                    result |= _handlersEngine.TryProcessHandlerEvent(context);
                }
            }
            return result;
        }
    }
}
