/*
 * Aggregates REST request log entries per endpoint: entries are queued on arrival and drained into
 * RestStatsEntry values by a single background task. A drain starts when more than 1000 entries
 * are waiting and none is running, or whenever Statistics is called, which then blocks until the
 * current drain finishes. The one-slot semaphore is taken without waiting and released at the end
 * of the drain.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.Helpdesk.Diagnostics
{
  internal class InMemoryRestLogger : IRestLogger
  {
    private readonly ConcurrentQueue<RequestLogEntry> _requestsQueue = new ConcurrentQueue<RequestLogEntry>();

    private readonly ConcurrentDictionary<string, RestStatsEntry> _stats = new ConcurrentDictionary<string, RestStatsEntry>();
    private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
    private Task _buildStatsTask = Task.FromResult(0);

    public void AddRequestLogEntry(RequestLogEntry requestLogEntry)
    {
      _requestsQueue.Enqueue(requestLogEntry);

      if (_requestsQueue.Count > 1000 && _semaphore.CurrentCount == 1)
      {
        BuildStats();
      }
    }

    public IEnumerable<RestStatsEntry> Statistics()
    {
      BuildStats();
      // If a drain was already running, BuildStats started nothing, and this waits for the running
      // drain instead.
      _buildStatsTask.Wait();

      return _stats.Values;
    }

    private void BuildStats()
    {
      if (_semaphore.Wait(0))
      {
        _buildStatsTask = Task.Run(() =>
        {
          RequestLogEntry requestLogEntry;
          while (_requestsQueue.TryDequeue(out requestLogEntry))
          {
            // MinDuration starts at TimeSpan.MaxValue so that the first entry's duration always
            // replaces it; MaxDuration starts at zero.
            if (!_stats.ContainsKey(requestLogEntry.Endpoint))
            {
              _stats[requestLogEntry.Endpoint] = new RestStatsEntry
              {
                Endpoint = requestLogEntry.Endpoint,
                MinDuration = System.TimeSpan.MaxValue
              };
            }

            RestStatsEntry stats = _stats[requestLogEntry.Endpoint];
            stats.RequestCount += 1;

            if (requestLogEntry.Exception != null)
            {
              stats.ExceptionCount += 1;
            }

            stats.MaxDuration = requestLogEntry.Duration > stats.MaxDuration ? requestLogEntry.Duration : stats.MaxDuration;
            stats.MinDuration = requestLogEntry.Duration < stats.MinDuration ? requestLogEntry.Duration : stats.MinDuration;
            stats.TotalDuration = stats.TotalDuration.Add(requestLogEntry.Duration);
          }

          _semaphore.Release();
        });
      }
    }
  }
}
