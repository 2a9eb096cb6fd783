/*
 * Data holder for the connection, subscription and distinct-group counts that
 * ISignalRConnectionsLogger.Statistics returns.
 */
namespace Tallarel.nVision.Web.SignalR
{
    public class SignalRStatistics
    {
        public int Connections { get; set; }
        public int Subscriptions { get; set; }
        public int UniqueGroupsCount { get; set; }
    }
}
