/*
 * Tracks live SignalR connections and the groups each one has joined, and records the connection
 * count in a Metrics histogram on every connect and disconnect. Statistics reads the same map to
 * count connections, subscriptions and distinct groups.
 */
using System.Collections.Concurrent;
using System.Linq;
using Tallarel.Helpdesk.SignalR;
using Metrics;

namespace Tallarel.Helpdesk.Diagnostics
{
  internal class MetricsSignalRConnectionsLogger : ISignalRConnectionsLogger
  {
    private readonly Histogram _connectionsHistogram = Metric.Context("SignalR").Histogram("Connections", Unit.Custom("Connections"));
    /// <summary>
    /// Maps a connection id to the set of its group names; the inner values are always null, so the
    /// inner dictionary acts as a set.
    /// </summary>
    private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> _active = new ConcurrentDictionary<string, ConcurrentDictionary<string, object>>();

    public void Connected(string connectionId)
    {
      _active.TryAdd(connectionId, new ConcurrentDictionary<string, object>());

      _connectionsHistogram.Update(_active.Count);
    }

    public void Disconnected(string connectionId)
    {
      ConcurrentDictionary<string, object> _;
      _active.TryRemove(connectionId, out _);

      _connectionsHistogram.Update(_active.Count);
    }

    public void Subscribed(string connectionId, string groupName)
    {
      // Throws KeyNotFoundException unless Connected ran first for this id; joining the same group
      // twice keeps a single entry.
      _active[connectionId].TryAdd(groupName, null);
    }

    public void Unsubscribed(string connectionId, string groupName)
    {
      object _;
      _active[connectionId].TryRemove(groupName, out _);
    }

    public SignalRStatistics Statistics()
    {
      return new SignalRStatistics
      {
        Connections = _active.Count,
        Subscriptions = _active.Sum(a => a.Value.Count),
        UniqueGroupsCount = _active.SelectMany(a => a.Value.Keys).Distinct().Count()
      };
    }
  }
}
