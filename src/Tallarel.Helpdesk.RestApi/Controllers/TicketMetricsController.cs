/*
 * Returns the metric groups of one ticket, addressed by the id route segment, as a single
 * PaginationResult of REST metric groups. The ticket is loaded from the repository, its groups are
 * fetched already ordered from the metric groups service, and each group is converted by the
 * presenter.
 */
using System.Web.Http;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;
using System.Net;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("tickets/{id}/metrics")]
    public class TicketMetricsController : ApiController
    {
        private readonly IPresenter<TicketMetricGroup, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetricGroup> _presenter;
        private readonly ITicketMetricGroupsService _ticketMetricGroupsService;
        private readonly ITicketRepository _ticketRepository;

        public TicketMetricsController(ITicketRepository ticketRepository, ITicketMetricGroupsService ticketMetricGroupsService, IPresenter<TicketMetricGroup, RestModels.Resources.Tickets.TicketMetricGroup> presenter)
        {
            _ticketRepository = ticketRepository;
            _ticketMetricGroupsService = ticketMetricGroupsService;
            _presenter = presenter;
        }

        [Route("")]
        [HttpGet]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.EndUser)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetricGroup>))]
        public IHttpActionResult Get([FromUri] string id)
        {
            var ticket = _ticketRepository.Get(id);

            // The order is kept exactly as the service returns it; the controller does no sorting
            // of its own.
            var metricGroups = _ticketMetricGroupsService.GetOrderedTicketMetricGroups(ticket);

            // All groups are wrapped in one result with 0 and null as the middle arguments and the
            // group count last. A ticket with no groups therefore yields an empty result with a
            // count of zero.
            var result = new PaginationResult<TicketMetricGroup>(metricGroups, 0, null, metricGroups.Count)
                .Cast(_presenter.Present);

            return Ok(result);
        }
    }
}
