/*
 * SignalR hub that logs each connection's connect and disconnect and lets a connection join or
 * leave named groups, which SignalRContext targets when broadcasting.
 */
using System.Threading.Tasks;
using Tallarel.nVision.Web.SignalR;
using Microsoft.AspNet.SignalR;

namespace Tallarel.BusinessView.SignalR
{
    public class SignalRHubSt : Hub
    {
        /// <summary>
        /// Static because a hub object is created per call; it must be assigned before any client
        /// connects, since every method here uses it.
        /// </summary>
        public static ISignalRConnectionsLogger SignalRConnectionsLogger;

        public override Task OnConnected()
        {
            SignalRConnectionsLogger.Connected(Context.ConnectionId);
            return base.OnConnected();
        }

        public override Task OnDisconnected(bool stopCalled)
        {
            SignalRConnectionsLogger.Disconnected(Context.ConnectionId);
            return base.OnDisconnected(stopCalled);
        }

        public void Subscribe(string subscriptionGroupName)
        {
            // A client must pass an event's SubscriptionGroupName, such as "SettingsValueChanged",
            // to receive it.
            Groups.Add(Context.ConnectionId, subscriptionGroupName);
            SignalRConnectionsLogger.Subscribed(Context.ConnectionId, subscriptionGroupName);
        }

        public void Unsubscribe(string subscriptionGroupName)
        {
            Groups.Remove(Context.ConnectionId, subscriptionGroupName);
            SignalRConnectionsLogger.Unsubscribed(Context.ConnectionId, subscriptionGroupName);
        }
    }
}
