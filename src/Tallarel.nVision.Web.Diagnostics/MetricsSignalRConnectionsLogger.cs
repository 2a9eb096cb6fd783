/*
 * Tracks live SignalR connections and their group subscriptions in memory. It records the current
 * connection count in a Metrics.NET histogram on every connect and disconnect.
 */
using System.Collections.Concurrent;
using System.Linq;
using Tallarel.nVision.Web.SignalR;
using Metrics;

namespace Tallarel.nVision.Web.Diagnostics
{
    internal class MetricsSignalRConnectionsLogger : ISignalRConnectionsLogger
    {
        /// <summary>
        /// Maps each connection id to the set of group names it joined. The values are unused
        /// nulls, and only the keys matter.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> _active = new ConcurrentDictionary<string, ConcurrentDictionary<string, object>>();
        private readonly Histogram _connectionsHistogram = Metric.Context("SignalR").Histogram("Connections", Unit.Custom("Connections"));

        public void Connected(string connectionId)
        {
            _active.TryAdd(connectionId, new ConcurrentDictionary<string, object>());
            _connectionsHistogram.Update(_active.Count);
        }

        public void Disconnected(string connectionId)
        {
            _active.TryRemove(connectionId, out _);
            _connectionsHistogram.Update(_active.Count);
        }

        /// <summary>
        /// With connection A in groups x and y and connection B in y, this gives Connections 2,
        /// Subscriptions 3 and UniqueGroupsCount 2.
        /// </summary>
        public SignalRStatistics Statistics() => new SignalRStatistics
        {
            Connections = _active.Count, 
            Subscriptions = _active.Sum(a => a.Value.Count), 
            UniqueGroupsCount = _active.SelectMany(a => a.Value.Keys).Distinct().Count()
        };

        public void Subscribed(string connectionId, string groupName)
        {
            // The connection must have been passed to Connected first, because an unknown id makes
            // the indexer throw KeyNotFoundException. Subscribing twice to one group leaves a
            // single entry.
            _active[connectionId].TryAdd(groupName, null);
        }

        public void Unsubscribed(string connectionId, string groupName)
        {
            _active[connectionId].TryRemove(groupName, out _);
        }
    }
}
