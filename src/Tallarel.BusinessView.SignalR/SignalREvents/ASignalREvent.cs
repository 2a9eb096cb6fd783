/*
 * Base for pushed events; by default an event's group name is its EventType name.
 */
namespace Tallarel.BusinessView.SignalR.SignalREvents
{
    public abstract class ASignalREvent
    {
        public abstract EventType EventType { get; }
        public virtual string SubscriptionGroupName => EventType.ToString();
    }
}
