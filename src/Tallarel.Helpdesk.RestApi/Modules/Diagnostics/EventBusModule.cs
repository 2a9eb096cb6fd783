/*
 * Reports event bus statistics to administrators: current counters, per-handler and
 * per-domain-event stats, table stats, paged failed handler events, and timelines of handler or
 * bus events. EventBusDebugQuery turns optional Start and Stop values into a UTC window that
 * defaults to the last Interval up to now. The timeline routes pass that window and the Interval
 * to Statistic and echo the bound query beside the result.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.EventBus;
using Tallarel.Helpdesk.Pagination;
using Tallarel.Helpdesk.RestApi.Models;
using Nancy;
using Nancy.ModelBinding;

namespace Tallarel.Helpdesk.RestApi.Modules.Diagnostics
{
    public class EventBusDebugQuery
    {
        /// <summary>
        /// Minute is used when the request gives no Interval; the value sets the default window
        /// length and is also passed to Statistic.
        /// </summary>
        public Interval Interval { get; set; } = Interval.Minute;

        public DateTime? Start { get; set; }

        public DateTime StartValue
        {
            get
            {
                if (Start.HasValue)
                {
                    // An explicit Start is converted to UTC; ToUniversalTime treats a value whose
                    // Kind is Unspecified as local time.
                    return Start.Value.ToUniversalTime();
                }

                // Without Start, the window begins one Interval before now, e.g. Interval=Hour at
                // 12:00 UTC gives 11:00 UTC; any Interval value outside these four cases throws.
                switch (Interval)
                {
                    case Interval.Minute:
                        return DateTime.UtcNow.AddMinutes(-1);
                    case Interval.Hour:
                        return DateTime.UtcNow.AddHours(-1);
                    case Interval.Day:
                        return DateTime.UtcNow.AddDays(-1);
                    case Interval.Month:
                        return DateTime.UtcNow.AddMonths(-1);
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public DateTime? Stop { get; set; }

        /// <summary>
        /// Stop falls back to the current UTC time, so a request with neither value covers roughly
        /// the last Interval.
        /// </summary>
        public DateTime StopValue => Stop.HasValue ? Stop.Value.ToUniversalTime() : DateTime.UtcNow;
    }

    public class EventBusModule : NancyModule
    {
        private readonly IEventBusStatisticService _eventBusStatisticService;

        public EventBusModule(IEventBusStatisticService eventBusStatisticService)
            : base("/diagnostics/event-bus")
        {
            _eventBusStatisticService = eventBusStatisticService;

            // Placed first in the Before pipeline, the Administrator check guards every route in
            // this module; returning null lets the request proceed.
            Before.AddItemToStartOfPipeline(ctx =>
            {
                this.RequireUserRole(UserRole.Administrator);
                return null;
            });

            Get["/"] = _ => Response.AsJson(new
            {
                Unhandled = _eventBusStatisticService.UnhandledBusEventsCount,
                UnhandledEventHandlers = _eventBusStatisticService.UnhandledHandlerEventsCount,
                Total = _eventBusStatisticService.TotalBusEventsCount,
                TotalEventHandlers = _eventBusStatisticService.TotalHandlerEventsCount,
                FailedToHandle = _eventBusStatisticService.FailedHandlerEventsCount
            });

            Get["/handler-stats"] = _ => Response.AsJson(_eventBusStatisticService.HandlerStats());
            Get["/domain-event-stats"] = _ => Response.AsJson(_eventBusStatisticService.DomainEventStats());

            Get["/handler-events-timeline"] = _ =>
            {
                var debugQuery = this.Bind<EventBusDebugQuery>();

                return Response.AsJson(new
                {
                    DebugQuery = debugQuery,
                    StatsList = _eventBusStatisticService.Statistic(debugQuery.StartValue, debugQuery.StopValue, debugQuery.Interval, BusEventType.HandlerEvent)
                });
            };

            Get["/bus-events-timeline"] = _ =>
            {
                var debugQuery = this.Bind<EventBusDebugQuery>();

                return Response.AsJson(new
                {
                    DebugQuery = debugQuery,
                    StatsList = _eventBusStatisticService.Statistic(debugQuery.StartValue, debugQuery.StopValue, debugQuery.Interval, BusEventType.BusEvent)
                });
            };

            Get["/table-stats"] = _ => Response.AsJson(_eventBusStatisticService.TableStatistics());

            Get["/failed-handler-events"] = _ =>
            {
                var getCollection = this.Bind<GetCollectionQueryParams>();
                // The model is returned without Response.AsJson, so Nancy's content negotiation
                // picks the response format.
                return new PaginationResult<Helpdesk.EventBus.Entities.HandlerEvent>(_eventBusStatisticService.FailedHandlerEvents, getCollection.Offset, getCollection.Limit);
            };
        }
    }
}
