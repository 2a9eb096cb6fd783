/*
 * Serves three ticket statistics views under tickets/stats: aggregates over a date range, current
 * aggregates under a ticket filter, and a daily series over a date range. Each action hands its
 * parameters to its own stats service and returns the result; only the daily series is
 * materialised into an array first. Only the current view builds filters, using the ticket context
 * to turn the query model into a ticket specification.
 */
using System.Web.Http;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Tickets.Stats.Current;
using Tallarel.Helpdesk.Application.Tickets.Stats.DateRange;
using Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.Daily;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.HelpDesk.Domain;
using NSwag.Annotations;
using System.Net;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("tickets/stats")]
    public class TicketStatsController : ApiController
    {
        private readonly IAggregatedCurrentStatsService _aggregatedCurrentStatsService;
        private readonly IAggregatedWithDateRangeStatsService _aggregatedWithDateRangeStats;
        private readonly ITicketContext _ticketContext;
        private readonly IDailyStatsService _dailyStats;

        public TicketStatsController(
            IAggregatedWithDateRangeStatsService aggregatedWithDateRangeStats,
            IDailyStatsService dailyStats,
            IAggregatedCurrentStatsService aggregatedCurrentStatsService,
            ITicketContext ticketContext)
        {
            _aggregatedWithDateRangeStats = aggregatedWithDateRangeStats;
            _dailyStats = dailyStats;
            _aggregatedCurrentStatsService = aggregatedCurrentStatsService;
            _ticketContext = ticketContext;
        }

        [HttpGet]
        [Route("date-range")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(AggregatedWithDateRangeStatServiceModel))]
        public IHttpActionResult GetByDateRange([FromUri] GetTicketStatsDateParams queryParams)
        {
            // From and To are passed to the service unchanged; the controller itself does no
            // checking of the range.
            var stats = _aggregatedWithDateRangeStats.Get(queryParams.From, queryParams.To);

            return Ok(stats);
        }

        [HttpGet]
        [Route("current")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(AggregatedCurrentStatsServiceModel))]
        public IHttpActionResult GetCurrent([FromUri] GetTicketStatsQueryParams queryParams)
        {
            // Both the params object and its Filter may be absent, and each is replaced by an
            // empty default. A bare request therefore gets current stats for an empty
            // TicketQueryModel.
            queryParams = queryParams ?? new GetTicketStatsQueryParams();
            // TicketSpecification combines the query model with the ticket context, and
            // AsEnumerableFilters turns it into the filter sequence that the current stats service
            // takes.
            var filters = new TicketSpecification(queryParams.Filter ?? new TicketQueryModel(), _ticketContext)
                .AsEnumerableFilters();
            
            var result = _aggregatedCurrentStatsService.Get(filters);
            
            return Ok(result);
        }

        [HttpGet]
        [Route("daily")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(DailyStatsModel[]))]
        public IHttpActionResult GetDaily([FromUri] GetTicketStatsDateParams queryParams)
        {
            // ToArray evaluates the daily sequence here, so the response body is the
            // DailyStatsModel array documented for Swagger.
            var result = _dailyStats.Get(queryParams.From, queryParams.To).ToArray();
                
            return Ok(result);
        }
    }
}
