/*
 * Collects timing samples for intercepted method calls and folds them into count, minimum, maximum
 * and total duration for each method. AddMethodCall only enqueues a sample. Once more than 1000
 * samples are queued and no fold is running, a background task drains the queue into the shared
 * stats dictionary. Statistics starts a fold itself and waits for the current task before it
 * returns. A one-slot semaphore lets at most one fold run at a time, so the plain stats objects
 * are never updated by two folds at once. The null variant discards samples and reports nothing.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVision.Web.Diagnostics
{
    public class CourierMethodCallLogEntry
    {
        public TimeSpan Duration { get; set; }
        public string Method { get; set; }
    }

    public class CourierMethodCallStats
    {
        [System.ComponentModel.DataAnnotations.Required]
        public TimeSpan AverageDuration => TimeSpan.FromTicks(TotalDuration.Ticks / Count);
        [System.ComponentModel.DataAnnotations.Required]
        public int Count { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        public TimeSpan MaxDuration { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        public string Method { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        public TimeSpan MinDuration { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        public TimeSpan TotalDuration { get; set; }
    }

    internal class InMemoryCourierInterceptorLogger : ICourierInterceptorLogger
    {
        private readonly ConcurrentQueue<CourierMethodCallLogEntry> _methodCallsQueue = new ConcurrentQueue<CourierMethodCallLogEntry>();
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        private readonly ConcurrentDictionary<string, CourierMethodCallStats> _stats = new ConcurrentDictionary<string, CourierMethodCallStats>();
        /// <summary>
        /// This starts as a completed task so that Statistics can wait on it before any fold has
        /// run.
        /// </summary>
        private Task _buildStatsTask = Task.FromResult(0);

        public void AddMethodCall(CourierMethodCallLogEntry courierMethodCallLogEntry)
        {
            _methodCallsQueue.Enqueue(courierMethodCallLogEntry);

            // CurrentCount of 1 means no fold holds the semaphore. BuildStats checks again with
            // Wait(0), so two callers that both pass this test start only one task.
            if (_methodCallsQueue.Count > 1000 && _semaphore.CurrentCount == 1)
            {
                BuildStats();
            }
        }

        public System.Collections.Generic.IEnumerable<CourierMethodCallStats> Statistics()
        {
            BuildStats();
            _buildStatsTask.Wait();
            return _stats.Values;
        }

        private void BuildStats()
        {
            if (_semaphore.Wait(0))
            {
                _buildStatsTask = Task.Run(() =>
                {
                    while (_methodCallsQueue.TryDequeue(out CourierMethodCallLogEntry updater))
                    {
                        if (!_stats.ContainsKey(updater.Method))
                        {
                            // MinDuration starts at TimeSpan.MaxValue so the first sample always
                            // replaces it, and MaxDuration starts at zero. A first call of 5 ms
                            // sets both to 5 ms.
                            _stats[updater.Method] = new CourierMethodCallStats { Method = updater.Method, MinDuration = TimeSpan.MaxValue };
                        }
                        CourierMethodCallStats stats = _stats[updater.Method];
                        stats.Count++;
                        stats.MaxDuration = updater.Duration > stats.MaxDuration ? updater.Duration : stats.MaxDuration;
                        stats.MinDuration = updater.Duration < stats.MinDuration ? updater.Duration : stats.MinDuration;
                        stats.TotalDuration = stats.TotalDuration.Add(updater.Duration);
                    }

                    // The release comes only after the queue is empty, and it lets the next
                    // BuildStats call start a new fold. Samples enqueued after the loop sees an
                    // empty queue wait for that next fold.
                    _semaphore.Release();
                });
            }
        }
    }

    public class NullCourierInterceptorLogger : ICourierInterceptorLogger
    {
        public void AddMethodCall(CourierMethodCallLogEntry courierMethodCallLogEntry) {}
        public System.Collections.Generic.IEnumerable<CourierMethodCallStats> Statistics() => System.Linq.Enumerable.Empty<CourierMethodCallStats>();
    }
}
