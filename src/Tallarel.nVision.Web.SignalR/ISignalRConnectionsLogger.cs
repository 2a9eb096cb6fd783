/*
 * Contract for reporting SignalR connections and group subscriptions, and for reading aggregate
 * counts back as SignalRStatistics.
 */
namespace Tallarel.nVision.Web.SignalR
{
    public interface ISignalRConnectionsLogger
    {
        void Connected(string connectionId);
        void Disconnected(string connectionId);
        SignalRStatistics Statistics();
        void Subscribed(string connectionId, string groupName);
        void Unsubscribed(string connectionId, string groupName);
    }
}
