/*
 * Accepts every SignalR connection event without recording it and reports an empty statistics
 * object.
 */
using Tallarel.nVision.Web.SignalR;

namespace Tallarel.nVision.Web.Diagnostics
{
    internal class NullSignalRConnectionsLogger : ISignalRConnectionsLogger
    {
        public void Connected(string connectionId) { }
        public void Disconnected(string connectionId) { }
        public SignalRStatistics Statistics() => new SignalRStatistics();
        public void Subscribed(string connectionId, string groupName) { }
        public void Unsubscribed(string connectionId, string groupName) { }
    }
}
