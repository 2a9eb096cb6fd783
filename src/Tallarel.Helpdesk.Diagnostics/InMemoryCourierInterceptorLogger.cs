/*
 * Collects courier method call timings into a concurrent queue and folds them into per-method
 * statistics on a background task. Adding a call enqueues it and starts a fold once more than 1000
 * calls are pending; Statistics starts or joins a fold and waits for it. A one-slot semaphore
 * keeps at most one fold running, and the fold releases it once the queue is empty.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.Helpdesk.Diagnostics
{
  internal class InMemoryCourierInterceptorLogger : ICourierInterceptorLogger
  {
    /// <summary>
    /// Keyed by method name; the fold changes the values in place.
    /// </summary>
    private readonly ConcurrentDictionary<string, CourierMethodCallStats> _stats =
      new ConcurrentDictionary<string, CourierMethodCallStats>();
    private readonly ConcurrentQueue<CourierMethodCallLogEntry> _methodCallsQueue =
      new ConcurrentQueue<CourierMethodCallLogEntry>();
    private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
    /// <summary>
    /// Starts as a completed task so that Statistics can wait on it before any fold has run.
    /// </summary>
    private Task _buildStatsTask = Task.FromResult(0);
    public void AddMethodCall(CourierMethodCallLogEntry courierMethodCallLogEntry)
    {
      _methodCallsQueue.Enqueue(courierMethodCallLogEntry);

      // A CurrentCount of 1 means no fold is running, so calls made while one is busy only
      // enqueue.
      if (_methodCallsQueue.Count > 1000 && _semaphore.CurrentCount == 1)
      {
        BuildStats();
      }
    }

    public IEnumerable<CourierMethodCallStats> Statistics()
    {
      BuildStats();
      _buildStatsTask.Wait();

      return _stats.Values;
    }

    private void BuildStats()
    {
      // Wait(0) returns at once; if a fold already holds the slot, this call starts nothing.
      if (_semaphore.Wait(0))
      {
        _buildStatsTask = Task.Run(() =>
        {
          CourierMethodCallLogEntry methodCallLogEntry;
          while (_methodCallsQueue.TryDequeue(out methodCallLogEntry))
          {
            if (!_stats.ContainsKey(methodCallLogEntry.Method))
            {
              _stats[methodCallLogEntry.Method] = new CourierMethodCallStats
              {
                Method = methodCallLogEntry.Method,
                MinDuration = System.TimeSpan.MaxValue
              };
            }

            CourierMethodCallStats stats = _stats[methodCallLogEntry.Method];
            stats.Count += 1;
            stats.MaxDuration = methodCallLogEntry.Duration > stats.MaxDuration ? methodCallLogEntry.Duration : stats.MaxDuration;
            stats.MinDuration = methodCallLogEntry.Duration < stats.MinDuration ? methodCallLogEntry.Duration : stats.MinDuration;
            stats.TotalDuration = stats.TotalDuration.Add(methodCallLogEntry.Duration);
          }

          _semaphore.Release();
        });
      }
    }
  }
}
