/*
 * Manages the links attached to one ticket, addressed by the ticketId route segment: adding a
 * link, removing one by its Guid, and listing all of them. Writes go through the link service and
 * are then committed by SaveChanges on the unit of work. Responses are produced by the ticket-link
 * presenter. Listing returns every link in one unpaged PaginationResult, newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Links;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestModel = Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketLink;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("tickets/{ticketId}/links")]
    public class TicketLinksController : ApiController
    {
        private readonly IRestModelConverter<NewTicketLink, TicketLink> _newTicketLinkConverter;
        private readonly IPresenter<TicketLink, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketLink> _presenter;
        private readonly ITicketLinkService _ticketLinkService;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;
               
        public TicketLinksController(IUnitOfWork unitOfWork, ITicketLinkService ticketLinkService, ITicketRepository ticketRepository, IRestModelConverter<NewTicketLink, TicketLink> newTicketLinkConverter, IPresenter<TicketLink, RestModel> presenter)
        {
            _unitOfWork = unitOfWork;
            _ticketLinkService = ticketLinkService;
            _ticketRepository = ticketRepository;
            _newTicketLinkConverter = newTicketLinkConverter;
            _presenter = presenter;
        }
        
        [HttpPost]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.EndUser, UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(RestModel))]        
        public IHttpActionResult AddNewTicketLink(string ticketId, [FromBodyAndUri] NewTicketLink param)
        {
            // The route value overwrites whatever TicketId was bound from the body, so the
            // converter always builds the link for the ticket named in the URL.
            param.TicketId = ticketId;
            
            var ticketLink = _newTicketLinkConverter.Convert(param);
            
            _ticketLinkService.Add(ticketLink);
            // The service change is committed here, before the new link is presented in the 201
            // response.
            _unitOfWork.SaveChanges();

            return Content(HttpStatusCode.Created, _presenter.Present(ticketLink));
        }

        /// <summary>
        /// This overload of AddNewTicketLink serves DELETE. It loads the ticket by its route id,
        /// asks the link service to remove the link whose Guid is in the route (passing true as the
        /// third argument), commits, and answers 204 with no body.
        /// </summary>
        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.EndUser, UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult AddNewTicketLink([FromUri] string ticketId, [FromUri] GetItem<Guid> param)
        {
            var ticket = _ticketRepository.Get(ticketId);

            _ticketLinkService.Remove(ticket, param.Id, true);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }
        
        [HttpGet]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.EndUser, UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<RestModel>))]
        public IHttpActionResult GetAll([FromUri] string ticketId)
        {
            var ticket = _ticketRepository.Get(ticketId);

            // Links are ordered by CreationDate descending and materialised into a list so their
            // count can be read for the result.
            var ticketLinks = _ticketLinkService.Get(ticket).OrderByDescending(l => l.CreationDate).ToList();
            
            // All links go into one result with 0 and null as the middle arguments and the list's
            // count last; Cast then maps each link through the presenter. For example, three links
            // give a single result holding all three with a count of 3.
            return Ok(new PaginationResult<TicketLink>(ticketLinks, 0, null, ticketLinks.Count).Cast(_presenter.Present));
        }
    }
}
