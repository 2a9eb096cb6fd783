/*
 * Base for pushed events: each names its EventType, and the group name defaults to that type's
 * text unless a subclass appends an id.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents
{
	public abstract class ASignalREvent
	{
		public abstract EventType EventType { get; }
		public OriginSnapshot Origin { get; protected set; }

		public virtual string SubscriptionGroupName => EventType.ToString();

		public virtual string GetSubscriptionGroupName() => SubscriptionGroupName;
	}
}
