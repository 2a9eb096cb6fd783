/*
 * Chooses whether load statistics are computed over handler events or bus events.
 */
namespace Tallarel.Helpdesk.EventBus
{
    public enum BusEventType
    {
        HandlerEvents,
        BusEvents
    }
}
