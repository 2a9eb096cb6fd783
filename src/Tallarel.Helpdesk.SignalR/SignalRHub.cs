using System.Threading.Tasks;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.SignalR.Extensions;
using Tallarel.nVision.Web.SignalR;
using Microsoft.AspNet.SignalR;

namespace Tallarel.Helpdesk.SignalR
{
	public class SignalRHub : Hub
	{
		/// <summary>
		/// Static and assigned outside the hub. Every hub method calls it directly, so it must be
		/// set before the first client connects.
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
			// Subscribe and Unsubscribe both map through the caller's role, so a client leaves the
			// same group it joined.
			var groupName = MapContextSubscriptionGroupName(subscriptionGroupName, Context.Request.GetUserRole());
			Groups.Add(Context.ConnectionId, groupName);
			SignalRConnectionsLogger.Subscribed(Context.ConnectionId, groupName);
		}

		public void Unsubscribe(string subscriptionGroupName)
		{
			var groupName = MapContextSubscriptionGroupName(subscriptionGroupName, Context.Request.GetUserRole());
			Groups.Remove(Context.ConnectionId, groupName);
			SignalRConnectionsLogger.Unsubscribed(Context.ConnectionId, groupName);
		}

		/// <summary>
		/// The prefix check is case-sensitive and matches any name beginning with TicketUpdated.
		/// Admin and Agent keep the raw name, and every other role gets EndUser prepended.
		/// </summary>
		public static string MapContextSubscriptionGroupName(string subscriptionGroupName, UserRoleHd userRole)
		{
			if (subscriptionGroupName.StartsWith("TicketUpdated"))
			{
				if (userRole == UserRoleHd.Admin || userRole == UserRoleHd.Agent)
				{
					return subscriptionGroupName;
				}

				return "EndUser" + subscriptionGroupName;
			}

			return subscriptionGroupName;
		}
	}
}
