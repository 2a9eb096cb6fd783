/*
 * Exposes ticket events over HTTP under the ticket-events prefix: a paged, filtered and ordered
 * list, a single event by id, and aggregated stats. For the list, the caller's visible tickets are
 * turned into an event filter before paging, and each event is then converted to its REST shape by
 * the presenter facade. The single event goes straight from the repository to the same presenter.
 * Stats are answered by a query run through the unit of work. Every route is restricted to end
 * users and agents by its authorize attribute.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.Tickets.Ordering;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Query.Tickets.TicketEvent.Stats;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;
using System.Net;
using Tallarel.Core.Domain.Model.Rest.Paging;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    /// <summary>
    /// The route prefix and the two class-level Swagger responses apply to every action below, so
    /// each route also documents 401 and 500 with a ServerError body.
    /// </summary>
    [RoutePrefix("ticket-events")]
    [SwaggerResponse(HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Bearer token is not present or invalid")]
    [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
    public class TicketEventController : ApiController
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IPresenterFacade _presenter;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly ITicketVisibilityLimitationFilterBuilder _ticketVisibilityLimitationFilterBuilder;
        private readonly IUserService _userService;

        /// <summary>
        /// Dependencies are stored as given with no null checks, so a missing one only shows up
        /// when an action uses it.
        /// </summary>
        public TicketEventController(
            ITicketEventRepository ticketEventRepository,
            
            IPresenterFacade presenter,
            
            IUnitOfWork unitOfWork,
            IUserService userService,
            ITicketVisibilityLimitationFilterBuilder ticketVisibilityLimitationFilterBuilder)
        {
            _ticketEventRepository = ticketEventRepository;
            
            _presenter = presenter;
            
            _unitOfWork = unitOfWork;
            _userService = userService;
            _ticketVisibilityLimitationFilterBuilder = ticketVisibilityLimitationFilterBuilder;
        }

        [Route("")]
        [HttpGet]
        [TallarelAuthorize(UserRoleHd.EndUser, UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<RestModels.Resources.Tickets.TicketEvent.TicketEventRest>))]
        public async Task<IHttpActionResult> GetAll([FromUri] GetCollectionQueryParams<TicketEventSpecification, TicketEventOrdering> queryParams)
        {
            // The filter, order and page of the request go through the shared collection query;
            // end users see the events of their own tickets and the others those of the tickets
            // their visibility allows, as in the ticket list.
            var currentUser = _userService.Get(this.RequireAuthentication().User.Id);
            // End users get a filter built from the user object alone. Every other role let
            // through by the attribute (agents) gets whatever filter the visibility limitation
            // builder produces for that user. Both branches feed the same
            // TicketEventByTicketFilter below.
            var visibleTickets = currentUser.UserRoleHd == UserRoleHd.EndUser
                ? new VisibleForEndUserTicketsFilter(currentUser)
                : _ticketVisibilityLimitationFilterBuilder.BuildFilter(currentUser);

            // The ticket filter is applied to the repository query before ToPaginationResult, so
            // paging and counts only see events of visible tickets. A null queryParams, when
            // nothing could be bound from the query string, falls back to a default parameter
            // object instead of failing.
            var data = await _ticketEventRepository.GetAll()
                .Where(new TicketEventByTicketFilter(visibleTickets).Filter)
                .ToPaginationResult(
                    queryParams ?? new GetCollectionQueryParams<TicketEventSpecification, TicketEventOrdering>(),
                    ticketEvent => _presenter.PresentTicketEvent(ticketEvent)
                );

            return Ok(data);
        }


        /// <summary>
        /// Looks the event up by its Guid and presents it with the same PresentTicketEvent call as
        /// the list, so both routes return the same TicketEventRest shape.
        /// </summary>
        [Route("{id}")]
        [HttpGet]
        [TallarelAuthorize(UserRoleHd.EndUser, UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestModels.Resources.Tickets.TicketEvent.TicketEventRest))]
        public IHttpActionResult GetById([FromUri] Guid id)
        {
            var ticketEvent = _ticketEventRepository.Get(id);
            
            var result = _presenter.PresentTicketEvent(ticketEvent); 
            
            return Ok(result);
        }

        [Route("stats")]
        [HttpGet]
        [TallarelAuthorize(UserRoleHd.EndUser, UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(AggregatedTicketEventStatsModel))]
        public async Task<IHttpActionResult> GetStats()
        {
            // A fresh TicketEventStatsQuery with no parameters is dispatched through the unit of
            // work rather than the repository, and its aggregated model is returned as is.
            var result = await _unitOfWork.GetQueryResult<TicketEventStatsQuery, AggregatedTicketEventStatsModel>(new TicketEventStatsQuery());

            return Ok(result);
        }
    }
}
