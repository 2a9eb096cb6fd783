/*
 * Signals a change to one label; the group name is the EventType text followed by LabelId, so each
 * label has its own group.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Labels
{
	public class LabelUpdatedEvent : ASignalREvent
	{
		public readonly Guid LabelId;

		public LabelUpdatedEvent(OriginSnapshot origin, Guid labelId)
		{
			Origin = origin;
			LabelId = labelId;
		}

		public override EventType EventType => EventType.LabelUpdated;

		public override string SubscriptionGroupName => $"{EventType}{LabelId}";
	}
}
