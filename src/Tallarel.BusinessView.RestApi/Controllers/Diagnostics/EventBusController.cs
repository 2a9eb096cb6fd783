/*
 * Exposes read-only event bus diagnostics under diagnostics/event-bus for Admin users. Each GET
 * action checks the Admin role and calls one injected IEventBusStatisticService<HandlerGroup>,
 * then returns the result as 200 OK. The two timeline actions make the same Statistic call,
 * differing only in the BusEventType they pass. They return the query alongside the stats. Apart
 * from the injected service reference, no state is kept between requests.
 */
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.Core.Domain.Interface.EventBus.Stats;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Domain.Model.EventBus.Stats;
using Tallarel.Core.Domain.Model.EventBus.Stats.Rest;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.nVision.Web.RestApi;
using NSwag.Annotations;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;

namespace Tallarel.BusinessView.RestApi.Controllers.Diagnostics
{
    [RoutePrefix("diagnostics/event-bus")]
    public class EventBusController : ApiController
    {
        /// <summary>
        /// The only dependency, shared by every action; it is set once in the constructor and never
        /// reassigned.
        /// </summary>
        private readonly IEventBusStatisticService<HandlerGroup> _eventBusStatisticService;

        public EventBusController(IEventBusStatisticService<HandlerGroup> eventBusStatisticService)
        {
            _eventBusStatisticService = eventBusStatisticService;
        }

        [HttpGet]
        [Route("domain-event-stats")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(List<DomainEventStats>))]
        public async Task<IHttpActionResult> DomainEventStats()
        {
            // The role check runs before the service call, the same order every action in this
            // controller follows.
            this.RequireUserRole(UserRoleSt.Admin);
            var stats = await _eventBusStatisticService.DomainEventStats();
            return Ok(stats);
        }

        [HttpGet]
        [Route("bus-events-timeline")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof((EventBusDebugQuery query, List<LoadStats> stats)))]
        public async Task<IHttpActionResult> GetBusEventsStatistic([FromUri] EventBusDebugQuery query)
        {
            this.RequireUserRole(UserRoleSt.Admin);
            // Pairs the incoming query with the loaded stats so the caller sees which start, stop
            // and interval produced them. Only bus events are counted here; the handler-events
            // timeline repeats this with BusEventType.HandlerEvents.
            var result = (query, await _eventBusStatisticService.Statistic(start: query.StartValue(), stop: query.StopValue(), query.Interval, BusEventType.BusEvents));
            return Ok(result);
        }

        [HttpGet]
        [Route("failed-handler-events")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(PaginationResult<HandlerEvent<HandlerGroup>>))]
        public async Task<IHttpActionResult> GetFailedHandlerEventsStatistic([FromUri] GetCollectionQueryParams query)
        {
            this.RequireUserRole(UserRoleSt.Admin);
            // When no query is bound, the action falls back to a new GetCollectionQueryParams, so
            // Offset and Limit come from its defaults rather than dereferencing null.
            query = query ?? new GetCollectionQueryParams();
            // Offset and Limit are passed straight to ToPaginationResult, which builds the page
            // from the FailedHandlerEvents source.
            var result = await _eventBusStatisticService.FailedHandlerEvents.ToPaginationResult(query.Offset, query.Limit);
            return Ok(result);
        }

        [HttpGet]
        [Route("handler-events-timeline")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof((EventBusDebugQuery query, List<LoadStats> stats)))]
        public async Task<IHttpActionResult> GetHandlerEventsStatistic([FromUri] EventBusDebugQuery query)
        {
            this.RequireUserRole(UserRoleSt.Admin);
            var result = (query, await _eventBusStatisticService.Statistic(start: query.StartValue(), stop: query.StopValue(), query.Interval, BusEventType.HandlerEvents));
            return Ok(result);
        }

        [HttpGet]
        [Route("handler-events/{id}")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(EventStats))]
        public async Task<IHttpActionResult> GetHandlerEventStats(int id)
        {
            this.RequireUserRole(UserRoleSt.Admin);
            // The id comes from the route segment and is passed through unchanged. No existence
            // check is made here, so an unknown id yields whatever the service returns.
            var result = await _eventBusStatisticService.GetHandlerEventStats(id);
            return Ok(result);
        }

        [HttpGet]
        [Route("handler-stats")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(List<HandlerStats>))]
        public async Task<IHttpActionResult> GetHandlerStats()
        {
            this.RequireUserRole(UserRoleSt.Admin);
            var result = await _eventBusStatisticService.HandlerStats();
            return Ok(result);
        }

        [HttpGet]
        [Route("")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(EventBusStatisticStatus))]
        public async Task<IHttpActionResult> GetStatus()
        {
            this.RequireUserRole(UserRoleSt.Admin);
            // The five counts are awaited one after another in initializer order, not in parallel,
            // so each is read at a slightly different moment.
            var result = new EventBusStatisticStatus
            {
                UnhandledBusEventsCount = await _eventBusStatisticService.UnhandledBusEventsCount,
                UnhandledHandlerEventsCount = await _eventBusStatisticService.UnhandledHandlerEventsCount,
                TotalBusEventsCount = await _eventBusStatisticService.TotalBusEventsCount,
                TotalHandlerEventsCount = await _eventBusStatisticService.TotalHandlerEventsCount,
                FailedHandlerEventsCount = await _eventBusStatisticService.FailedHandlerEventsCount
            };
            return Ok(result);
        }

        [HttpGet]
        [Route("table-stats")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(List<TableStats>))]
        public async Task<IHttpActionResult> GetTableStatistic()
        {
            this.RequireUserRole(UserRoleSt.Admin);
            // Swagger documents the result as a list of TableStats; the service output is returned
            // without reshaping.
            var result = await _eventBusStatisticService.TableStatistics();
            return Ok(result);
        }

        [HttpGet]
        [Route("unhandled")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(int[]))]
        public async Task<IHttpActionResult> GetUnhandledHandlerEvents()
        {
            this.RequireUserRole(UserRoleSt.Admin);
            // Swagger documents the result as an int array, returned exactly as the service
            // produces it.
            var result = await _eventBusStatisticService.GetUnhandledHandlerEvents();
            return Ok(result);
        }

    }
}
