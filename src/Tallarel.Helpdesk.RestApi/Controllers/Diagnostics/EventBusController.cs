/*
 * Admin-only diagnostics endpoints under diagnostics/event-bus that expose event bus statistics.
 * Each action performs the admin role check first, then makes one or more calls on the injected
 * IEventBusStatisticService for HandlerGroup. The result goes back through Ok without further
 * shaping. The two timeline actions share one service method and differ only in the BusEventType
 * passed. GetStatus assembles several separate counters into one status object.
 */
using Tallarel.Core.Domain.Interface.EventBus.Stats;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Domain.Model.EventBus.Stats;
using Tallarel.Core.Domain.Model.EventBus.Stats.Rest;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Controllers;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using NSwag.Annotations;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;

namespace Tallarel.Helpdesk.RestApi.Controllers.Diagnostics
{
	[ConnectProMode]
	[RoutePrefix("diagnostics/event-bus")]
	public class EventBusController : ApiController
	{
		private readonly IEventBusStatisticService<HandlerGroup> _eventBusStatisticService;

		public EventBusController(IEventBusStatisticService<HandlerGroup> eventBusStatisticService)
		{
			this._eventBusStatisticService = eventBusStatisticService;
		}

		[HttpGet]
		[Route("domain-event-stats")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(List<DomainEventStats>))]
		public async Task<IHttpActionResult> DomainEventStats()
		{
			// The role check comes before any service call, so a non-admin request never reaches
			// the statistics store.
			this.RequireUserRole(UserRoleHd.Admin);
			List<DomainEventStats> domainEventStats = await this._eventBusStatisticService.DomainEventStats();
			return Ok(domainEventStats);
		}

		[HttpGet]
		[Route("bus-events-timeline")]
		[SwaggerResponse(HttpStatusCode.OK,
			typeof((EventBusDebugQuery query, List<LoadStats> timeline)))]
		public async Task<IHttpActionResult> GetBusEventsStatistic([FromUri] EventBusDebugQuery query)
		{
			this.RequireUserRole(UserRoleHd.Admin);
			// Start and stop are resolved by the query's own StartValue and StopValue methods.
			// Interval is passed through as sent.
			var timeline = await _eventBusStatisticService.Statistic(
				query.StartValue(),
				query.StopValue(),
				query.Interval,
				BusEventType.BusEvents
			);
			// The response is a tuple of the query as received plus the timeline, so the client
			// gets its parameters echoed back with the data.
			return Ok((query, timeline));
		}

		[HttpGet]
		[Route("failed-handler-events")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<HandlerEvent<HandlerGroup>>))]
		public async Task<IHttpActionResult> GetFailedHandlerEventsStatistic([FromUri] GetCollectionQueryParams query)
		{
			this.RequireUserRole(UserRoleHd.Admin);
			// With no query-string parameters the bound object can be null. A default
			// GetCollectionQueryParams then supplies Offset and Limit.
			query = query ?? new GetCollectionQueryParams();
			// Paging is applied to FailedHandlerEvents through ToPaginationResult with the query's
			// offset and limit.
			var result = await _eventBusStatisticService.FailedHandlerEvents.ToPaginationResult(query.Offset, query.Limit);
			return Ok(result);
		}

		[HttpGet]
		[Route("handler-events-timeline")]
		[SwaggerResponse(HttpStatusCode.OK,
			typeof((EventBusDebugQuery query, List<LoadStats> timeline)))]
		public async Task<IHttpActionResult> GetHandlerEventsStatistic([FromUri] EventBusDebugQuery query)
		{
			this.RequireUserRole(UserRoleHd.Admin);
			// Same call as the bus-events timeline, but with HandlerEvents as the event type.
			var timeline = await _eventBusStatisticService.Statistic(
				query.StartValue(),
				query.StopValue(),
				query.Interval,
				BusEventType.HandlerEvents
			);
			return Ok((query, timeline));
		}

		[HttpGet]
		[Route("handler-events/{id}")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(EventStats))]
		public async Task<IHttpActionResult> GetHandlerEventStats(int id)
		{
			this.RequireUserRole(UserRoleHd.Admin);
			// The route id is passed straight to the service as an int.
			var stats = await this._eventBusStatisticService.GetHandlerEventStats(id);
			return Ok(stats);
		}

		[HttpGet]
		[Route("handler-stats")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(List<HandlerStats>))]
		public async Task<IHttpActionResult> GetHandlerStats()
		{
			this.RequireUserRole(UserRoleHd.Admin);
			var stats = await this._eventBusStatisticService.HandlerStats();
			return Ok(stats);
		}

		[HttpGet]
		[Route("")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(EventBusStatisticStatus))]
		public async Task<IHttpActionResult> GetStatus()
		{
			this.RequireUserRole(UserRoleHd.Admin);
			// The five counters are awaited one after another and copied onto a new status object.
			// They are separate reads, not one combined query.
			EventBusStatisticStatus status = new EventBusStatisticStatus();
			status.UnhandledBusEventsCount = await this._eventBusStatisticService.UnhandledBusEventsCount;
			status.UnhandledHandlerEventsCount = await this._eventBusStatisticService.UnhandledHandlerEventsCount;
			status.TotalBusEventsCount = await this._eventBusStatisticService.TotalBusEventsCount;
			status.TotalHandlerEventsCount = await this._eventBusStatisticService.TotalHandlerEventsCount;
			status.FailedHandlerEventsCount = await this._eventBusStatisticService.FailedHandlerEventsCount;
			return Ok(status);
		}

		[HttpGet]
		[Route("table-stats")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(List<TableStats>))]
		public async Task<IHttpActionResult> GetTableStatistic()
		{
			this.RequireUserRole(UserRoleHd.Admin);
			var tableStatistics = await this._eventBusStatisticService.TableStatistics();
			return Ok(tableStatistics);
		}

		[HttpGet]
		[Route("unhandled")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(int[]))]
		public async Task<IHttpActionResult> GetUnhandledHandlerEvents()
		{
			this.RequireUserRole(UserRoleHd.Admin);
			// The service's int array is returned unchanged.
			int[] unhandledEvents = await this._eventBusStatisticService.GetUnhandledHandlerEvents();
			return Ok(unhandledEvents);
		}
	}
}
