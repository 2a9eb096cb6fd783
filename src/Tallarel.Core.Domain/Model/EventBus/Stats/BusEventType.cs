/*
 * Selects which event kind the statistics cover: handler events or bus events.
 */
namespace Tallarel.Core.Domain.Model.EventBus.Stats;

public enum BusEventType
{
    HandlerEvents,
    BusEvents
}
