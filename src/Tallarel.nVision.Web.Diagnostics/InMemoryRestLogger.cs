/*
 * Keeps request statistics for each endpoint, separately for each web service module. Each module
 * gets its own container, created on first use under a lock. The container holds a queue of raw
 * request entries, a one-slot semaphore, the current fold task and the endpoint stats dictionary.
 * Adding an entry only enqueues it, and past 1000 queued entries a background task folds the queue
 * into request count, exception count and minimum, maximum and total duration per endpoint.
 * Statistics forces a fold for the module and waits on that module's task. Folds for different
 * modules can run in parallel, but within a module only one runs at a time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Model.Utils.Settings;

namespace Tallarel.nVision.Web.Diagnostics
{
    internal class RequestStatsContainer
    {
        /// <summary>
        /// This is completed at start so that Statistics can wait before the module has had any
        /// fold.
        /// </summary>
        public Task BuildStatsTask { get; set; } = Task.FromResult(0);

        public ConcurrentQueue<RequestLogEntry> RequestsQueue { get; } = new ConcurrentQueue<RequestLogEntry>();

        public SemaphoreSlim Semaphore { get; } = new SemaphoreSlim(1, 1);

        public ConcurrentDictionary<string, RestStatsEntry> Stats { get; } = new ConcurrentDictionary<string, RestStatsEntry>();
    }

    internal class InMemoryRestLogger : IRestLogger
    {
        /// <summary>
        /// This is a plain Dictionary, so every lookup and insert goes through the lock in
        /// GetRequestStatsContainer.
        /// </summary>
        private readonly Dictionary<NVisionWebServices, RequestStatsContainer> _stats = new Dictionary<NVisionWebServices, RequestStatsContainer>();

        public void AddRequestLogEntry(NVisionWebServices module, RequestLogEntry requestLogEntry)
        {
            var rc = GetRequestStatsContainer(module);
            rc.RequestsQueue.Enqueue(requestLogEntry);

            // The threshold and the semaphore check apply per module, so heavy traffic on one
            // module does not trigger a fold for another.
            if (rc.RequestsQueue.Count > 1000 && rc.Semaphore.CurrentCount == 1)
            {
                BuildStats(module);
            }
        }

        public IEnumerable<RestStatsEntry> Statistics(NVisionWebServices module)
        {
            var rc = GetRequestStatsContainer(module);
            BuildStats(module);

            // Waits on whichever task the container holds: the one just started, or the running
            // one when Wait(0) in BuildStats failed.
            rc.BuildStatsTask.Wait();

            return rc.Stats.Values;
        }

        private void BuildStats(NVisionWebServices module)
        {
            var moduleStats = GetRequestStatsContainer(module);
            if (moduleStats.Semaphore.Wait(0))
            {
                moduleStats.BuildStatsTask = Task.Run(() =>
                {
                    while (moduleStats.RequestsQueue.TryDequeue(out var requestLogEntry))
                    {
                        if (!moduleStats.Stats.ContainsKey(requestLogEntry.Endpoint))
                        {
                            // MinDuration starts at TimeSpan.MaxValue so the first request sets
                            // it. A first request of 12 ms sets min, max and total to 12 ms.
                            moduleStats.Stats[requestLogEntry.Endpoint] = new RestStatsEntry { Endpoint = requestLogEntry.Endpoint, MinDuration = TimeSpan.MaxValue };
                        }
                        RestStatsEntry restStatsEntry = moduleStats.Stats[requestLogEntry.Endpoint];
                        restStatsEntry.RequestCount++;
                        // A request counts toward ExceptionCount whenever an exception was
                        // recorded, whatever its StatusCode.
                        if (requestLogEntry.Exception != null)
                        {
                            restStatsEntry.ExceptionCount++;
                        }

                        restStatsEntry.MaxDuration = requestLogEntry.Duration > restStatsEntry.MaxDuration ? requestLogEntry.Duration : restStatsEntry.MaxDuration;
                        restStatsEntry.MinDuration = requestLogEntry.Duration < restStatsEntry.MinDuration ? requestLogEntry.Duration : restStatsEntry.MinDuration;
                        restStatsEntry.TotalDuration = restStatsEntry.TotalDuration.Add(requestLogEntry.Duration);
                    }

                    moduleStats.Semaphore.Release();
                });
            }
        }

        private RequestStatsContainer GetRequestStatsContainer(NVisionWebServices module)
        {
            RequestStatsContainer moduleStats = null;
            // The lock makes lookup and insert one step, so concurrent first calls for a module
            // get the same container and Add never meets a duplicate key.
            lock (_stats)
            {
                if (!_stats.TryGetValue(module, out moduleStats))
                {
                    moduleStats = new RequestStatsContainer();
                    _stats.Add(module, moduleStats);
                }
            }

            return moduleStats;
        }
    }

    internal class NullRestLogger : IRestLogger
    {
        public void AddRequestLogEntry(NVisionWebServices module, RequestLogEntry requestLogEntry)
        {
        }

        public IEnumerable<RestStatsEntry> Statistics(NVisionWebServices module) => Enumerable.Empty<RestStatsEntry>();
    }
}
