/*
 * Snapshot of connection, subscription and distinct group counts returned by Statistics.
 */
namespace Tallarel.Helpdesk.SignalR {

    public class SignalRStatistics {
        public int Connections { get; set; }
        public int Subscriptions { get; set; }
        public int UniqueGroupsCount { get; set; }
    }
}
