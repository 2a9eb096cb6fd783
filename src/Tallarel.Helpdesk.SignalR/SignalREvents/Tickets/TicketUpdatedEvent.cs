/*
 * Ticket change notice routed by the EventType text plus TicketId. When forEndUser is true, the
 * routing name gains an "EndUser" prefix, which gives end users a group separate from everyone
 * else.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Tickets
{
	public class TicketUpdatedEvent : ASignalREvent
	{
		public readonly TicketEventForSignalREvent[] Events;

		/// <summary>
		/// Private, so Json.NET leaves it out of the payload; only the prefix logic below reads it.
		/// </summary>
		private readonly bool _forEndUser;

		public readonly Guid TicketId;

		public TicketUpdatedEvent(OriginSnapshot origin, Guid ticketId, TicketEventForSignalREvent[] events, bool forEndUser = false)
		{
			Origin = origin;
			TicketId = ticketId;
			Events = events;
			_forEndUser = forEndUser;
		}

		public override EventType EventType => EventType.TicketUpdated;

		public override string SubscriptionGroupName => $"{EventType}{TicketId}";

		/// <summary>
		/// SignalRContext routes by this method, so the prefix changes delivery, while the
		/// serialized SubscriptionGroupName property keeps the unprefixed name.
		/// </summary>
		public override string GetSubscriptionGroupName()
		{
			return AddEndUserPrefixForEndUsers(base.GetSubscriptionGroupName());
		}

		private string AddEndUserPrefixForEndUsers(string subscriptionGroupName)
		{
			if (!_forEndUser)
			{
				return subscriptionGroupName;
			}

			return "EndUser" + subscriptionGroupName;
		}
	}
}
