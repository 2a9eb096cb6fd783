/*
 * Read-side statistics contract for the event bus, typed by the handler-group enum. The count
 * properties are Task<int> values that callers await. The remaining members return a queryable of
 * failed handler events, breakdowns per domain event and per handler, details of one handler
 * event, an int array of unhandled handler events, and per-table figures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Domain.Model.EventBus.Stats;

namespace Tallarel.Core.Domain.Interface.EventBus.Stats
{
    public interface IEventBusStatisticService<THandlerGroup> where THandlerGroup : Enum
    {
        IQueryable<HandlerEvent<THandlerGroup>> FailedHandlerEvents { get; }

        Task<int> FailedHandlerEventsCount { get; }

        Task<int> TotalBusEventsCount { get; }

        Task<int> TotalHandlerEventsCount { get; }

        Task<int> UnhandledBusEventsCount { get; }

        Task<int> UnhandledHandlerEventsCount { get; }

        Task<List<DomainEventStats>> DomainEventStats();

        Task<EventStats> GetHandlerEventStats(int handlerEventId);

        Task<int[]> GetUnhandledHandlerEvents();

        Task<List<HandlerStats>> HandlerStats();

        /// <summary>
        /// Returns load figures between start and stop at the chosen Interval, counting either
        /// handler events or bus events as eventType selects.
        /// </summary>
        Task<List<LoadStats>> Statistic(DateTime start, DateTime stop, Interval interval, BusEventType eventType);

        Task<List<TableStats>> TableStatistics();
    }
}
