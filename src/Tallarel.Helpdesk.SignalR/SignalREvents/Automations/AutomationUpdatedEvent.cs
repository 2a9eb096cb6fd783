/*
 * Signals a change to one automation; the group name is the EventType text followed by
 * AutomationId, so each automation has its own group.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Automations
{
	public class AutomationUpdatedEvent : ASignalREvent
	{
		public readonly Guid AutomationId;

		public AutomationUpdatedEvent(OriginSnapshot origin, Guid automationId)
		{
			Origin = origin;
			AutomationId = automationId;
		}

		public override EventType EventType => EventType.AutomationUpdated;
		public override string SubscriptionGroupName => $"{EventType}{AutomationId}";
	}
}
