/*
 * Signals a change to one category; the group name is the EventType text followed by CategoryId,
 * so each category has its own group.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Categories
{
	public class CategoryUpdatedEvent : ASignalREvent
	{
		public readonly Guid CategoryId;

		public CategoryUpdatedEvent(OriginSnapshot origin, Guid categoryId)
		{
			Origin = origin;
			CategoryId = categoryId;
		}

		public override EventType EventType => EventType.CategoryUpdated;

		public override string SubscriptionGroupName => $"{EventType}{CategoryId}";
	}
}
