/*
 * Signals a change to one priority; the group name is the EventType text followed by PriorityId,
 * so each priority has its own group.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Priorities
{
	public class PriorityUpdatedEvent : ASignalREvent
	{
		public readonly Guid PriorityId;

		public PriorityUpdatedEvent(OriginSnapshot origin, Guid priorityId)
		{
			Origin = origin;
			PriorityId = priorityId;
		}

		public override EventType EventType => EventType.PriorityUpdated;
		public override string SubscriptionGroupName => $"{EventType}{PriorityId}";
	}
}
