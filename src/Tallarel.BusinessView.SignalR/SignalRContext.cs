/*
 * Sends each event as JSON to the SignalR group named by its SubscriptionGroupName, which clients
 * join through the hub's Subscribe.
 */
using Tallarel.BusinessView.SignalR.SignalREvents;
using Microsoft.AspNet.SignalR;


namespace Tallarel.BusinessView.SignalR
{
    public class SignalRContext : ISignalRContext
    {
        public void TrigerEvent(ASignalREvent signalREvent)
        {
            var context = GlobalHost.ConnectionManager.GetHubContext<SignalRHubSt>();
            var serializer = new Serializer();
            var content = serializer.Serialize(signalREvent);
            // The call is dynamic, so the client-side handleEvent name is not checked at compile
            // time.
            context.Clients.Group(signalREvent.SubscriptionGroupName).handleEvent(content);
        }
    }
}
