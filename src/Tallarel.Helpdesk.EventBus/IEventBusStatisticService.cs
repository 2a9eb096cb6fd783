/*
 * A read-only monitoring surface for the event bus. It gives counts of bus and handler events by
 * state, per-handler and per-domain-event summaries, load figures over a time range for either
 * event kind, table row estimates, and a queryable set of handler events that hold an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.EventBus.Entities;
using Tallarel.Helpdesk.EventBus.Statistics;

namespace Tallarel.Helpdesk.EventBus
{
    public interface IEventBusStatisticService
    {
        int UnhandledBusEventsCount { get; }

        int TotalBusEventsCount { get; }

        int UnhandledHandlerEventsCount { get; }

        int FailedHandlerEventsCount { get; }

        int TotalHandlerEventsCount { get; }

        List<HandlerStats> HandlerStats();

        List<DomainEventStats> DomainEventStats();

        List<LoadStats> Statistic(DateTime start, DateTime stop, Interval interval, BusEventType eventType);

        List<TableStats> TableStatistics();

        /// <summary>
        ///     Retrieves handler events having exception.
        /// </summary>
        /// <returns>Containing exception events</returns>
        IQueryable<HandlerEvent> FailedHandlerEvents { get; }
    }

    /// <summary>
    /// The granularity passed to Statistic, from seconds up to days.
    /// </summary>
    public enum Interval
    {
        Second,

        Minute,

        Hour,

        Day
    }
}
