/*
 * Lets SignalR clients join and leave named groups, logging connections, disconnections and
 * subscription changes through a shared static logger. Subscribe first checks that a user-specific
 * group carries the caller's own id. Subscribe and Unsubscribe then both map ticket-update group
 * names by role before touching the group.
 */
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.SignalR.Extensions;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.SignalR;
using Microsoft.AspNet.SignalR;

namespace Tallarel.Helpdesk.SignalR
{
	public class SignalRHub : Hub
	{
		/// <summary>
		/// Shared by every hub instance and called without a null check, so it must be assigned
		/// before clients connect.
		/// </summary>
		public static ISignalRConnectionsLogger SignalRConnectionsLogger;

		// Groups named after the user their events are for, such as NotificationAdded<user id>.
		private static readonly EventType[] UserGroups =
		{
			EventType.NotificationAdded, EventType.NotificationRead, EventType.NotificationNotRead, EventType.NewMessageReceived,
			EventType.NewMessageSent, EventType.MessageTyping, EventType.FileStreamUpdated, EventType.RoomAdded,
			EventType.RoomMemberAdded, EventType.RoomMemberRemoved, EventType.TicketCommentAdded, EventType.TicketUserRelationUpdated
		};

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
			if (!MaySubscribe(subscriptionGroupName, Context.Request.GetUserId()))
			{
				throw new ForbiddenException();
			}

			var groupName = MapContextSubscriptionGroupName(subscriptionGroupName, Context.Request.GetUserRole());
			Groups.Add(Context.ConnectionId, groupName);
			SignalRConnectionsLogger.Subscribed(Context.ConnectionId, groupName);
		}

		public void Unsubscribe(string subscriptionGroupName)
		{
			// Applies the same role mapping as Subscribe, so the connection leaves the group it
			// was actually added to.
			var groupName = MapContextSubscriptionGroupName(subscriptionGroupName, Context.Request.GetUserRole());
			Groups.Remove(Context.ConnectionId, groupName);
			SignalRConnectionsLogger.Unsubscribed(Context.ConnectionId, groupName);
		}

		public static bool MaySubscribe(string subscriptionGroupName, int? userId)
		{
			// A name counts as user-specific when it starts with one of the event names and the
			// rest parses as an integer. Any other name passes unchecked.
			var userGroup = UserGroups.Select(e => e.ToString())
				.FirstOrDefault(e => subscriptionGroupName.StartsWith(e) && int.TryParse(subscriptionGroupName.Substring(e.Length), out _));
			// For example, NewMessageSent42 is allowed only for user 42. With a null userId the
			// comparison is against the bare event name, so it fails.
			return userGroup == null || subscriptionGroupName == userGroup + userId;
		}

		public static string MapContextSubscriptionGroupName(string subscriptionGroupName, UserRoleHd userRole)
		{
			if (subscriptionGroupName.StartsWith("TicketUpdated"))
			{
				if (userRole == UserRoleHd.Admin || userRole == UserRoleHd.Agent)
				{
					return subscriptionGroupName;
				}

				// Roles other than Admin and Agent get a separate group, so TicketUpdated5 becomes
				// EndUserTicketUpdated5.
				return "EndUser" + subscriptionGroupName;
			}

			return subscriptionGroupName;
		}
	}
}
