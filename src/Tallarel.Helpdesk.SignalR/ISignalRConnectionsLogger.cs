/*
 * Contract for recording SignalR connections, disconnections and group subscriptions, and for
 * reporting their totals through Statistics.
 */
namespace Tallarel.Helpdesk.SignalR {

    public interface ISignalRConnectionsLogger {
        void Connected(string connectionId);
        void Disconnected(string connectionId);
        void Subscribed(string connectionId, string groupName);
        void Unsubscribed(string connectionId, string groupName);
        SignalRStatistics Statistics();
    }
}
