/*
 * Handles the ticket REST endpoints under the "tickets" route: creating tickets (authenticated or
 * anonymous), adding comments to one or many tickets, deleting, reading, marking as read, bulk
 * updating, and checking which users may see a ticket. Most actions follow one path: resolve the
 * caller's identity and role, bind the request into a role-specific REST model, convert it to a
 * domain object, pass it to a domain service, commit through the shared unit of work, and present
 * the result in a role-specific response shape. The bulk endpoints keep going after a single
 * ticket fails and gather one error entry per failure. They answer 204 when no errors were
 * gathered and 207 with the error list otherwise. Access rules are checked in the action bodies:
 * end users need direct access to the ticket, agents pass the access-validation service, and
 * admins are not restricted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Tickets;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Assignee;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.Filters;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.NSwag.SwaggerVariantResponse;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Castle.Core.Internal;
using NSwag.Annotations;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    /// <summary>
    /// Every route template below is relative to this prefix, so "{id}/events" is served at
    /// tickets/{id}/events.
    /// </summary>
    [RoutePrefix("tickets")]
    public class TicketController : ApiController
    {
        /// <summary>
        /// HTTP 207 Multi-Status is built by casting the number; the bulk comment and bulk update
        /// actions use it as their partial-failure status.
        /// </summary>
        private const HttpStatusCode MultiStatus = (HttpStatusCode)207;

        private readonly IAssigneeService _assigneeService;
        private readonly IFilterService _filterService;
        private readonly IMultipleTicketCommentAddingService _multipleTicketCommentAddingService;
        /// <summary>
        /// Turns one bulk update request into a sequence of per-ticket updaters, which
        /// UpdateTickets hands to the update service.
        /// </summary>
        private readonly
            IRestModelConverter<TicketsUpdate, IEnumerable<TicketUpdater>>
            _multipleTicketsUpdateConverter;
        private readonly IRestModelConverter<NewTicket, Ticket> _newTicketConverter;
        /// <summary>
        /// Used for the single-ticket comment action and, item by item, in ConvertNewTicketComments
        /// for the bulk comment action.
        /// </summary>
        private readonly IRestModelConverter<NewTicketComment, TicketCommentAddedEvent> _newTicketKCommentConverter;
        private readonly IPresenterFacade _presenter;
        private readonly ITicketAccessValidateService _ticketAccessValidateService;
        private readonly ITicketAddingService _ticketAddingService;
        private readonly ITicketCommentAddingService _ticketCommentAddingService;
        private readonly ITicketDeleteService _ticketDeleteService;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly ITicketMarkingAsReadService _ticketMarkingAsReadService;
        private readonly ITicketMergingService _ticketMergingService;
        private readonly TicketQueryingService _ticketQueryingService;
        private readonly ITicketRepository _ticketRepository;
        private readonly IRestModelConverter<TicketUpdate, TicketUpdater> _ticketUpdateConverter;
        private readonly ITicketUpdateService _ticketUpdateService;
        /// <summary>
        /// Shared by every action; the services stage changes and each action commits them by
        /// calling SaveChanges after its service calls.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;

        /// <summary>
        /// Only assigns each injected dependency to its field.
        /// </summary>
        public TicketController(ITicketRepository ticketRepository,
            IUnitOfWork unitOfWork,
            IPresenterFacade presenter,
            ITicketAddingService ticketAddingService,
            ITicketUpdateService ticketUpdateService,
            ITicketDeleteService ticketDeleteService,
            ITicketCommentAddingService ticketCommentAddingService,
            IMultipleTicketCommentAddingService multipleTicketCommentAddingService,
            ITicketEventRepository ticketEventRepository,
            ITicketMergingService ticketMergingService,
            ITicketMarkingAsReadService ticketMarkingAsReadService,
            TicketQueryingService ticketQueryingService,
            IRestModelConverter<NewTicket, Ticket> newTicketConverter,
            IRestModelConverter<TicketUpdate, TicketUpdater> ticketUpdateConverter,
            IRestModelConverter<TicketsUpdate, IEnumerable<TicketUpdater>> multipleTicketsUpdateConverter,
            IRestModelConverter<NewTicketComment, TicketCommentAddedEvent> newTicketKCommentConverter,
            IAssigneeService assigneeService, IFilterService filterService,
            ITicketAccessValidateService ticketAccessValidateService, IUserService userService)
        {
            _ticketRepository = ticketRepository;
            _unitOfWork = unitOfWork;
            _presenter = presenter;
            _ticketAddingService = ticketAddingService;
            _ticketUpdateService = ticketUpdateService;
            _ticketDeleteService = ticketDeleteService;
            _ticketCommentAddingService = ticketCommentAddingService;
            _multipleTicketCommentAddingService = multipleTicketCommentAddingService;
            _ticketEventRepository = ticketEventRepository;
            _ticketMergingService = ticketMergingService;
            _ticketMarkingAsReadService = ticketMarkingAsReadService;
            _ticketQueryingService = ticketQueryingService;
            _newTicketConverter = newTicketConverter;
            _ticketUpdateConverter = ticketUpdateConverter;
            _multipleTicketsUpdateConverter = multipleTicketsUpdateConverter;
            _newTicketKCommentConverter = newTicketKCommentConverter;
            _assigneeService = assigneeService;
            _filterService = filterService;
            _ticketAccessValidateService = ticketAccessValidateService;
            _userService = userService;
        }

        #region HttpVerbs - POST

        /// <summary>
        /// Add new ticket logged on behalf of current user.
        /// </summary>
        /// <remarks>
        /// Request body must include mandatory ticket fields.
        /// Authenticated user must have Helpdesk Client or Helpdesk Agent role.
        /// </remarks>
        /// <param name="ticketModel"></param>
        /// <returns>Content (a potentially null body) for created ticket object.</returns>
        [HttpPost]
        [Route("")]
        [TallarelAuthorize()]
        [SwaggerVariantResponse("Response for UserRoleHd.EndUser", typeof(TicketForEndUser), HttpStatusCode.Created)]
        [SwaggerVariantResponse("Response for UserRoleHd.Agent", typeof(TicketForAgent), HttpStatusCode.Created)]
        public IHttpActionResult AddNewTickets(
            [DeferredFromBodyAndUri(typeof(NewTicketByEndUser), typeof(NewTicketByAgent))]
            DeferredBinding ticketModel)
        {
            // The returned identity's UserRoleHd decides both which request model is bound and
            // which response shape is presented.
            var identity = this.RequireAuthentication();
            // Only EndUser gets the end-user model; the discard arm sends every other role, Admin
            // included, to the agent model.
            NewTicket restModel = identity.User.UserRoleHd switch
            {
                UserRoleHd.EndUser => ticketModel.Bind<NewTicketByEndUser>(),
                _ => ticketModel.Bind<NewTicketByAgent>()
            };

            var newTicket = _newTicketConverter.Convert(restModel);
            var ticket = _ticketAddingService.AddTicket(newTicket);
            // The ticket is committed before the response is built, so a failure in SaveChanges
            // stops the 201 from being sent.
            _unitOfWork.SaveChanges();

            // Matches the binding above: end users get TicketForEndUser and every other role gets
            // TicketForAgent.
            var ticketResult = identity.User.UserRoleHd == UserRoleHd.EndUser
                ? _presenter.Present<Ticket, TicketForEndUser>(ticket)
                : _presenter.Present<Ticket, TicketForAgent>(ticket);
            return Content(HttpStatusCode.Created, ticketResult);
        }

        /// <summary>
        /// Add new ticket logged on behalf of possibly anonymous user.
        /// </summary>
        /// <remarks>
        /// Request body must include mandatory ticket fields.
        /// If authenticated user has Helpdesk Client role it will be used to create ticket.
        /// </remarks>
        /// <param name="ticketModel"></param>
        /// <returns>Content (a potentially null body) for created ticket object.</returns>
        [HttpPost]
        [Route("anonymous")]
        [AnonymousTicketOn(ClearOrigin = true)]
        [SwaggerResponse(HttpStatusCode.MethodNotAllowed, null)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(TicketForAnonymousUser))]
        public async Task<IHttpActionResult> AddNewAnonymousTicket(
            [DeferredFromBodyAndUri(typeof(NewTicketByAnonymousUser))]
            DeferredBinding ticketModel)
        {
            // The action does not call RequireAuthentication, and only the anonymous request shape
            // is bound, whoever the caller is.
            var restModel = ticketModel.Bind<NewTicketByAnonymousUser>();

            var newTicket = _newTicketConverter.Convert(restModel);
            var ticket = _ticketAddingService.AddTicket(newTicket);
            // This action awaits the asynchronous commit, while the other actions in this
            // controller commit synchronously.
            await _unitOfWork.SaveChangesAsync();

            var ticketResult = _presenter.Present<Ticket, TicketForAnonymousUser>(ticket);
            return Content(HttpStatusCode.Created, ticketResult);
        }

        /// <summary>
        /// Add new comment for ticket logged on behalf of current user.
        /// </summary>
        /// <remarks>
        /// If authenticated user has Helpdesk Client role the request body must include only content for created comment.
        /// If authenticated user has Helpdesk Agent role the request body must include content for created comment and isVisibleForClient flag.
        /// </remarks>
        /// <param name="id">Ticket identifier.</param>
        /// <param name="model"></param>
        /// <returns>Content (a potentially null body) for created comment object.</returns>
        [HttpPost]
        [Route("{id}/events")]
        [TallarelAuthorize()]
        [SwaggerResponse(HttpStatusCode.Created, typeof(TicketCommentAddedEventRest))]
        public IHttpActionResult AddTicketComment([FromUri] [Required] string id,
            [DeferredFromBodyAndUri(typeof(NewTicketCommentByEndUser), typeof(NewTicketCommentByAgent))]
            DeferredBinding model)
        {
            var identity = this.RequireAuthentication();
            // The ticket is loaded before the body is bound, and the comment service receives it
            // together with the converted comment event.
            var ticket = _ticketRepository.Get(id);
            // End users bind the comment model with content only; every other role binds the agent
            // model, which also carries the visibility flag.
            NewTicketComment newTicketCommentModel = identity.User.UserRoleHd == UserRoleHd.EndUser
                ? model.Bind<NewTicketCommentByEndUser>()
                : model.Bind<NewTicketCommentByAgent>();

            var ticketCommentAddedEvent = _newTicketKCommentConverter.Convert(newTicketCommentModel);
            var ticketCommentEvent = _ticketCommentAddingService.AddTicketComment(ticketCommentAddedEvent, ticket);
            _unitOfWork.SaveChanges();

            // Presents the event returned by the service, not the converted input, so the response
            // reflects what the service produced.
            var restModel = _presenter.Present<TicketCommentAddedEvent, TicketCommentAddedEventRest>(ticketCommentEvent);
            return Content(HttpStatusCode.Created, restModel);
        }

        /// <summary>
        /// Add comment for multiple tickets.
        /// </summary>
        /// <remarks>
        /// User must have Helpdesk Admin or Helpdesk Agent role.
        /// Operation is not atomic. If some internal operations finished with failure, the method will return a list
        /// of tickets with errors. Every failure will insert one entry. Comment may be added to some tickets
        /// (with errors for the remaining ones) or not added at all.
        /// </remarks>
        /// <param name="newCommentRestModel"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("events")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Operation succeed")]
        [SwaggerResponse(MultiStatus, typeof(TicketGroupProcessingErrors[]),
            Description = "Operation with processing errors")]
        public IHttpActionResult AddTicketsComment([FromBody] NewTicketsCommentByAgent newCommentRestModel)
        {
            // Callers who are neither Agent nor Admin are rejected here, before the body is used.
            var identity = this.RequireUserRole(UserRoleHd.Agent, UserRoleHd.Admin);
            // Both arms yield the same object, so the role has no effect on the comment model at
            // this step.
            NewTicketsComment ticketsComment = identity.User.UserRoleHd switch
            {
                UserRoleHd.Agent => newCommentRestModel,
                _ => newCommentRestModel
            };

            // Splits the bulk request into one comment per target ticket; ToList makes sure the
            // sequence is enumerated only once.
            var newTicketComments = ticketsComment.AsSingleComments().ToList();
            // Conversion failures are caught per comment, so one ticket that cannot be converted
            // does not stop the others from being processed.
            var convertResult = ConvertNewTicketComments(newTicketComments);

            var combinedGroupProcessingErrorsWithAddingErrors = new List<TicketGroupProcessingErrors>();
            // Conversion errors are added first and adding errors after them, so each failed
            // ticket adds one entry at the stage where it failed.
            if (convertResult.GroupProcessingErrors.Any())
                combinedGroupProcessingErrorsWithAddingErrors.AddRange(convertResult.GroupProcessingErrors);

            // Only the comments that converted successfully reach the adding service, which
            // returns one error entry for each ticket it could not comment on.
            var addingErrors = _multipleTicketCommentAddingService
                .AddTicketCommentsWithPresent(convertResult.CommentAddedEvents).ToList();
            combinedGroupProcessingErrorsWithAddingErrors.AddRange(addingErrors);
            // The commit runs even when errors were gathered, so comments on the successful
            // tickets are saved and the operation is not all-or-nothing.
            _unitOfWork.SaveChanges();

            IHttpActionResult response;
            // For example, with three target tickets where one fails conversion, the other two are
            // saved and the response is 207 with one entry; if all three succeed, the response is
            // 204 with no body.
            if (!combinedGroupProcessingErrorsWithAddingErrors.Any()) response = StatusCode(HttpStatusCode.NoContent);
            else response = Content(MultiStatus, combinedGroupProcessingErrorsWithAddingErrors);

            return response;
        }

        #endregion

        #region HttpVerbs - DELETE

        /// <summary>
        /// Delete ticket. Also deletes related resources.
        /// </summary>
        /// <remarks>
        /// Authenticated user must have Helpdesk Admin role.
        /// </remarks>
        /// <param name="id">Ticket identifier.</param>
        /// <returns>No content.</returns>
        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Operation succeed")]
        public IHttpActionResult DeleteTicket([FromUri] [Required] Guid id)
        {
            // The assignee is read before the delete because it is needed after the ticket is
            // removed.
            var assignee = _ticketRepository.Get(id).Assignee;

            _ticketRepository.Delete(id);
            // The deletion is committed first, so the assignee check below runs against the saved
            // state.
            _unitOfWork.SaveChanges();

            // Unassigned tickets skip the filter clean-up.
            if (assignee != null)
            {
                // When the former assignee holds no remaining tickets, the filter keyed by their
                // id is removed; the second SaveChanges commits that removal.
                if (!_assigneeService.HasAssignedToAnyTicket(assignee))
                    _filterService.RemoveAssigneeFilter(assignee.Id);
            }


            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        #endregion

        #region HttpVerbs - GET

        /// <summary>
        /// Get single tickets according to id.
        /// </summary>
        /// <remarks>
        /// Authenticated user must have Helpdesk Client or Helpdesk Agent role.
        /// </remarks>
        /// <param name="id">Ticket identifier.</param>
        /// <returns>Content for desired ticket object.</returns>
        [HttpGet]
        [Route("{id}")]
        [TallarelAuthorize()]
        [SwaggerVariantResponse("Response for UserRoleHd.EndUser", typeof(TicketForEndUserWithAttachments), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for UserRoleHd.Agent", typeof(TicketForAgentWithAttachments), HttpStatusCode.OK)]
        public IHttpActionResult GetById([FromUri] [Required] string id)
        {
            // The ticket is loaded before the access checks run, and each role faces at most one
            // check.
            var requestIdentity = this.RequireAuthentication();

            var ticket = _ticketRepository.Get(id);
            // End users may read only tickets they have direct access to.
            if (requestIdentity.User.UserRoleHd == UserRoleHd.EndUser && !ticket.HasDirectAccess(requestIdentity.User))
            {
                return StatusCode(HttpStatusCode.Forbidden);
            }

            // Agents are checked through the access-validation service; Admin matches neither
            // condition and is not restricted here.
            if (requestIdentity.User.UserRoleHd == UserRoleHd.Agent &&
                !_ticketAccessValidateService.HasAgentAccessToTicket(ticket.Id, requestIdentity.User))
            {
                return StatusCode(HttpStatusCode.Forbidden);
            }

            // Every role except EndUser gets the agent shape with attachments; the cast to the
            // shared base type gives both branches of the conditional one type.
            Tallarel.Helpdesk.RestModels.Resources.Tickets.Ticket ticketPresenter = requestIdentity.User.UserRoleHd != UserRoleHd.EndUser
                ? (Tallarel.Helpdesk.RestModels.Resources.Tickets.Ticket)_presenter.Present<Ticket, TicketForAgentWithAttachments>(ticket)
                : _presenter.Present<Ticket, TicketForEndUserWithAttachments>(ticket);

            return Ok(ticketPresenter);
        }

        /// <summary>
        /// Marks ticket as read
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("{id}/mark-as-read")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Operation succeed")]
        public IHttpActionResult MarkAsRead([FromUri] [Required] string id)
        {
            // Authentication is required, but the identity is discarded; the read mark is applied
            // by ticket id without any role check in this method.
            _ = this.RequireAuthentication();
            var ticket = _ticketRepository.Get(id);
            _ticketMarkingAsReadService.MarkTicketAsRead(ticket.Id);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        #endregion

        #region HttpVerbs - PUT

        /// <summary>
        /// Update multiple tickets according with passed tickets fields.
        /// </summary>
        /// <remarks>
        /// User must have Helpdesk Admin or Helpdesk Agent role.
        /// Operation is not atomic. If some internal operations finished with failure, the method will return a list
        /// of tickets with errors. Every failure will insert one entry. Tickets may be updated partially, completed or not updated at all.
        /// </remarks>
        /// <param name="ticketsUpdateModel"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin)]
        [SwaggerResponse(MultiStatus, typeof(TicketGroupProcessingErrors[]),
            Description = "Operation with processing errors")]
        [SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Operation succeed")]
        public IHttpActionResult UpdateTickets([FromBody] TicketsUpdate ticketsUpdateModel)
        {
            // Only Agent and Admin callers get past this point.
            var userIdentity = this.RequireUserRole(UserRoleHd.Agent, UserRoleHd.Admin);

            if (userIdentity.User.UserRoleHd == UserRoleHd.Agent)
            {
                // If an agent lacks access to any listed ticket, the whole request is refused with
                // 403 and no ticket is updated. Admins skip this check. Guid.Parse throws on an id
                // that is not a GUID.
                if (ticketsUpdateModel.Ids.Any(ticketId =>
                    !_ticketAccessValidateService.HasAgentAccessToTicket(Guid.Parse(ticketId), userIdentity.User)))
                {
                    return StatusCode(HttpStatusCode.Forbidden);
                }
            }

            // From here the flow matches the bulk comment action: per-ticket errors are gathered
            // and the commit runs even when some updates failed.
            var ticketUpdaters = _multipleTicketsUpdateConverter.Convert(ticketsUpdateModel);
            var errors = _ticketUpdateService.UpdateMultipleTicketsWithPresent(ticketUpdaters).ToList();
            _unitOfWork.SaveChanges();

            IHttpActionResult response;
            // An empty error list means every ticket was updated and the response is 204;
            // otherwise 207 carries one entry per failure.
            if (!errors.Any()) response = StatusCode(HttpStatusCode.NoContent);
            else response = Content(MultiStatus, errors);

            return response;
        }

        #endregion

        /// <summary>
        ///     Check which users have access to ticket
        /// </summary>
        /// <param name="id">ticket Id</param>
        /// <param name="userIds">list of user ids to check, query i.e "userIds[]=1&amp;userIds[]=2"</param>
        [HttpGet]
        [Route("{id}/access")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Dictionary<int, bool>))]
        [SwaggerResponse(HttpStatusCode.NotFound, typeof(void))]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(void))]
        public IHttpActionResult CheckUsersAccessToTicket(string id, [FromUri] [Required] int[] userIds)
        {
            // Keyed by user id, with a value that tells whether that user may access the ticket.
            var result = new Dictionary<int, bool>();
            var requestIdentity = this.RequireAuthentication();
            // Unlike the other actions, this one checks for a missing ticket and answers 404.
            var ticket = _ticketRepository.Get(id);

            if (ticket == null)
            {
                return NotFound();
            }

            // The caller must pass the same role checks as GetById before learning anything about
            // other users' access.
            if (requestIdentity.User.UserRoleHd == UserRoleHd.EndUser && !ticket.HasDirectAccess(requestIdentity.User))
            {
                return StatusCode(HttpStatusCode.Forbidden);
            }

            if (requestIdentity.User.UserRoleHd == UserRoleHd.Agent &&
                !_ticketAccessValidateService.HasAgentAccessToTicket(ticket.Id, requestIdentity.User))
            {
                return StatusCode(HttpStatusCode.Forbidden);
            }

            // An empty id list returns 200 with an empty dictionary and skips the user lookup.
            if (!userIds.Any())
            {
                return Ok(result);
            }

            var userFilters = new List<IFilter<User>>
            {
                new UserIdFilter(userIds),
            };

            // Only users the filter returns get an entry, so ids with no matching user are absent
            // from the result rather than mapped to false; repeated ids collapse into one key.
            foreach (var user in _userService.GetUsers(userFilters).ToList())
            {
                // Because && binds tighter than ||, the value is true for an end user with direct
                // access, an agent who passes the access service, or any admin; every other role
                // gets false.
                result[user.Id] = user.UserRoleHd == UserRoleHd.EndUser && ticket.HasDirectAccess(user)
                                  || user.UserRoleHd == UserRoleHd.Agent &&
                                  _ticketAccessValidateService.HasAgentAccessToTicket(ticket.Id, user)
                                  || user.UserRoleHd == UserRoleHd.Admin;
            }

            return Ok(result);
        }

        /// <summary>
        /// Converts each comment on its own and gathers failures as error entries instead of
        /// letting the first exception abort the batch.
        /// </summary>
        private TicketGroupConverterResult ConvertNewTicketComments(IEnumerable<NewTicketComment> comments)
        {
            var errors = new List<TicketGroupProcessingErrors>();
            var converted = new List<TicketCommentAddedEvent>();

            foreach (var comment in comments)
            {
                try
                {
                    var convertedComment = _newTicketKCommentConverter.Convert(comment);
                    converted.Add(convertedComment);
                }
                catch (Exception e)
                {
                    errors.Add(new TicketGroupProcessingErrors
                        {TicketId = comment.Id, ErrorType = e.GetBaseException().GetType().Name.Split('`')[0]});
                }
            }

            // Either list may be empty, and the caller reads both.
            return new TicketGroupConverterResult {GroupProcessingErrors = errors, CommentAddedEvents = converted};
        }
    }
}
