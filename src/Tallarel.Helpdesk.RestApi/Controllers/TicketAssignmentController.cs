/*
 * Serves admin-only CRUD endpoints under ticket-assignments. Create converts the
 * NewTicketAssignment body into a domain TicketAssignment, adds it to the repository, saves, and
 * returns 201 with the new id. Read loads by id and maps the entity to the resource model through
 * the presenter facade. Update converts the body into a TicketAssignmentUpdater for the
 * repository, and delete removes by id. Each write calls the synchronous SaveChanges right after
 * its repository call, so changes are persisted only at that point.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;
using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Web.Http;
using TicketAssignmentResource = Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketAssignment;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
	[RoutePrefix("ticket-assignments")]
	public class TicketAssignmentController : ApiController
	{
		/// <summary>
		/// Turns the create body into a domain entity before it reaches the repository.
		/// </summary>
		private readonly IRestModelConverter<NewTicketAssignment, TicketAssignment> _newTicketAssignmentConverter;
		private readonly IPresenterFacade _presenter;
		private readonly IFiltersGrouping<TicketAssignment> _ticketAssignmentFiltersGrouping;
		private readonly ITicketAssignmentRepository _ticketAssignmentRepository;
		/// <summary>
		/// Turns the update body into an updater object, which the repository applies in place of a
		/// full entity.
		/// </summary>
		private readonly IRestModelConverter<AssignmentUpdate, TicketAssignmentUpdater> _ticketAssignmentUpdateConverter;
		private readonly IUnitOfWork _unitOfWork;

		public TicketAssignmentController(ITicketAssignmentRepository ticketAssignmentRepository,
			IRestModelConverter<NewTicketAssignment, TicketAssignment> newTicketAssignmentConverter,
			IRestModelConverter<AssignmentUpdate, TicketAssignmentUpdater> ticketAssignmentUpdateConverter,
			IFiltersGrouping<TicketAssignment> ticketAssignmentFiltersGrouping,
			IPresenterFacade presenter, 
			IUnitOfWork unitOfWork)
		{
			_ticketAssignmentRepository = ticketAssignmentRepository;
			_newTicketAssignmentConverter = newTicketAssignmentConverter;
			_ticketAssignmentUpdateConverter = ticketAssignmentUpdateConverter;
			_ticketAssignmentFiltersGrouping = ticketAssignmentFiltersGrouping;
			_presenter = presenter;
			_unitOfWork = unitOfWork;
		}

		[HttpPost]
		[Route("")]
		[TallarelAuthorize(UserRoleHd.Admin)]
		[SwaggerResponse(HttpStatusCode.Created, typeof(GetItem<Guid>))]
		public IHttpActionResult AddNewAssignment([FromBody] NewTicketAssignment newTicketAssignment)
		{
			// The converter builds the entity, so any validation or defaulting of the new
			// assignment happens there.
			TicketAssignment ticketAssignment = _newTicketAssignmentConverter.Convert(newTicketAssignment);
			_ticketAssignmentRepository.Add(ticketAssignment);
			_unitOfWork.SaveChanges();
			// The Id is read after SaveChanges, so if the save assigns it, the generated value is
			// the one returned.
			GetItem<Guid> getItem = new GetItem<Guid>()
			{
				Id = ticketAssignment.Id
			};
			return Content(HttpStatusCode.Created, getItem);
		}
		
		[HttpGet]
		[Route("{id}")]
		[TallarelAuthorize(UserRoleHd.Admin)]
		[SwaggerResponse(HttpStatusCode.OK, typeof(TicketAssignmentResource))]
		public IHttpActionResult GetById([FromUri] GetItem<Guid> param)
		{
			// GetItem<Guid> is bound from the URI, so its Id comes from the {id} route segment.
			TicketAssignment ticketAssignment = _ticketAssignmentRepository.Get(param.Id);
			TicketAssignmentResource model = _presenter.Present<TicketAssignment, TicketAssignmentResource>(ticketAssignment);
			
			return Ok(model);
		}
		
		[HttpPut]
		[Route("{id}")]
		[TallarelAuthorize(UserRoleHd.Admin)]
		[SwaggerResponse(HttpStatusCode.NoContent, null)]
		public IHttpActionResult UpdateAssignment([FromUri] [Required] string id, [FromBodyAndUri] AssignmentUpdate updaterModel)
		{
			// The id is copied from the route into the model, so the route value is the one
			// converted even if the body carries another. It stays a string here, and turning it
			// into an identifier is left to the converter.
			updaterModel.Id = id;
			TicketAssignmentUpdater ticketAssignmentUpdater = _ticketAssignmentUpdateConverter.Convert(updaterModel);
			_ticketAssignmentRepository.Update(ticketAssignmentUpdater);
			_unitOfWork.SaveChanges();
			
			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpDelete]
		[Route("{id}")]
		[TallarelAuthorize(UserRoleHd.Admin)]
		[SwaggerResponse(HttpStatusCode.NoContent, null)]
		public IHttpActionResult DeleteAssignment([FromUri] GetItem<Guid> param)
		{
			// Removal is only persisted by the SaveChanges call that follows.
			_ticketAssignmentRepository.Delete(param.Id);
			_unitOfWork.SaveChanges();
			
			return StatusCode(HttpStatusCode.NoContent);
		}
	}
}
