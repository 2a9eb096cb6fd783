/*
 * Broadcasts an event by looking up the hub context, serializing the event to JSON and calling
 * handleEvent on the clients of the group the event names.
 */
using Microsoft.AspNet.SignalR;

namespace Tallarel.Helpdesk.SignalR
{
	public class SignalRContext : ISignalRContext
	{
		public void TrigerEvent(SignalREvents.ASignalREvent signalREvent)
		{
			var hubContext = GlobalHost.ConnectionManager.GetHubContext<SignalRHub>();
			var serializer = new Serializer();

			var signalrEventJson = serializer.Serialize(signalREvent);
			// Routing uses GetSubscriptionGroupName rather than the property, so overrides of that
			// method change who receives the event.
			hubContext.Clients.Group(signalREvent.GetSubscriptionGroupName()).handleEvent(signalrEventJson);
		}
	}
}
