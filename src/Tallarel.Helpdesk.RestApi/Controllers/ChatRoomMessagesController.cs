/*
 * Serves the room chat endpoints under the "chat" route prefix: reading room events and their
 * readers, marking room messages read, sending room messages, raising and changing the state of
 * issues, and listing a room's issues page by page. The class carries ConnectProMode and every
 * action carries TallarelChatAuthorize. Unlike the private-message controller, no action here
 * calls RequireChatAuthentication or checks ChatIsEnabled. Reads go through
 * RoomEventApplicationService and the presenter. Writes go to RoomMessagesApplicationService or
 * RoomIssuesApplicationService, then call SaveChanges, and after that either enqueue the returned
 * read events or return the presented room event.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestModels.New.Chat;
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
  /// <summary>
  /// Endpoints related to room messages chat functionality
  /// </summary>
  [RoutePrefix("chat")]
  [ConnectProMode]
  public class ChatRoomMessagesController : ApiController
  {
    private readonly IPresenterFacade                 _presenter;
    private readonly RoomEventApplicationService      _roomEventApplicationService;
    private readonly RoomMessagesApplicationService   _roomMessagesApplicationService;
    private readonly RoomIssuesApplicationService     _roomIssuesApplicationService;
    private readonly IUnitOfWork                      _unitOfWork;
    /// <summary>
    /// Used only by the two read-marking actions; sending and issue actions enqueue nothing here.
    /// </summary>
    private readonly IChatEventsContext               _chatEventsContext;

    /// <summary>
    /// Initializes new instance of <see cref="ChatRoomMessagesController"/>
    /// </summary>
    public ChatRoomMessagesController(RoomMessagesApplicationService roomMessagesApplicationService,
                                      RoomEventApplicationService roomEventApplicationService,
                                      IUnitOfWork unitOfWork,
                                      IPresenterFacade presenter,
                                      RoomIssuesApplicationService roomIssuesApplicationService,
                                      IChatEventsContext chatEventsContext)
    {
      _roomMessagesApplicationService   = roomMessagesApplicationService;
      _roomEventApplicationService      = roomEventApplicationService;
      _unitOfWork                       = unitOfWork;
      _presenter                        = presenter;
      _roomIssuesApplicationService     = roomIssuesApplicationService;
      _chatEventsContext                = chatEventsContext;
    }

    /// <summary>
    /// Get users who read the message from the sender account.
    /// <para>Results depend on authorized user and her permission.</para>
    /// <para>Agent can see any message send from him/her and any message to him/her.</para>
    /// <para>Requester can see only his/her messages to other.</para>
    /// </summary>
    /// <param name="id">Group message ID</param>
    [HttpGet]
    [Route("room-events/{id}/readers")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.OK, typeof(GroupMessageRead))]
    public IHttpActionResult GetMessageReaders([FromUri][Required] Guid id)
    {
      // The id is a group message id. The service returns the message event, and the presenter
      // maps it to GroupMessageRead.
      DomainModel.Chat.RoomEvents.MessageEvent dbModel = _roomEventApplicationService.GetReadByUserUsers(id);
      GroupMessageRead   apiRetrieved = _presenter.Present<DomainModel.Chat.RoomEvents.MessageEvent, GroupMessageRead>(dbModel);
      return Ok(apiRetrieved);
    }

    /// <summary>
    /// Gets single room event by ID
    /// </summary>
    /// <param name="id">Room event ID</param>
    [HttpGet]
    [Route("room-events/{id}")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RoomEvent))]
    public IHttpActionResult GetRoomEventById([FromUri] Guid id)
    {
      // PresentRoomEvent is used for whatever kind of room event the service returns.
      DomainModel.Chat.RoomEvent dbModel      = _roomEventApplicationService.GetEvent(id);
      RoomEvent            apiRetrieved = _presenter.PresentRoomEvent(dbModel);
      return Ok(apiRetrieved);
    }

    /// <summary>
    /// Set all unread room's messages as a read for authorized user
    /// </summary>
    [HttpPost]
    [Route("rooms/{id}/mark-all-messages-as-read")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.NoContent, null)]
    public IHttpActionResult MarkAllMessagesAsRead([FromUri][Required] Guid id)
    {
      // The returned events are collected first and enqueued only after SaveChanges, so a failed
      // save publishes none of them.
      var @events = _roomMessagesApplicationService.MarkAllMessagesAsRead(id);
      _unitOfWork.SaveChanges();

      // An empty collection enqueues nothing, and the response is still 204.
      foreach(var e in @events)
      {
        _chatEventsContext.Enqueue(e);
      }
      return StatusCode(HttpStatusCode.NoContent);
    }

    /// <summary>
    /// Set the message as a read for authorized user
    /// </summary>
    [HttpPost]
    [Route("rooms/messages/{id}/set-as-read")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.NoContent, null)]
    public IHttpActionResult MarkMessageAsRead([FromUri][Required] Guid id)
    {
      // A null result means there is no event to publish. Both branches below return the same 204.
      var ev = _roomMessagesApplicationService.MarkMessageAsRead(id);
      _unitOfWork.SaveChanges();

      if(ev != null)
      {
        _chatEventsContext.Enqueue(ev);
        return StatusCode(HttpStatusCode.NoContent);
      }
      return StatusCode(HttpStatusCode.NoContent);
    }

    /// <summary>
    /// Sends new group message
    /// <para>Require Connect Pro licence</para>
    /// </summary>
    /// <param name="id">Room ID</param>
    /// <param name="model">Body</param>
    [HttpPost]
    [Route("rooms/{id}/send-message")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.Created, typeof(RestModels.Resources.Chat.RoomEvents.MessageEvent))]
    public IHttpActionResult SendMessage([FromUri][Required] Guid id, [FromBodyAndUri] NewRoomMessage model)
    {
      // The route room id overwrites any Id bound from the body before the model is used.
      model.Id = id;
      // The created event is presented only after SaveChanges returns, so a failing save produces
      // an exception instead of a 201.
      DomainModel.Chat.RoomEvents.MessageEvent message = _roomMessagesApplicationService.CreateMessageEvent(model.Id, model.Content, model.Attachments);
      _unitOfWork.SaveChanges();
      // The response is 201 with the presented event; no chat event is enqueued here.
      return Content(HttpStatusCode.Created, _presenter.PresentRoomEvent(message));
    }

    /// <summary>
    /// Sends new issue created event
    /// </summary>
    /// <param name="id">Room ID</param>
    /// <param name="model">Body</param>
    [HttpPost]
    [Route("rooms/{id}/create-issue")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.Created, typeof(RestModels.Resources.Chat.RoomEvents.IssueCreatedEvent))]
    public IHttpActionResult CreateIssue([FromUri][Required] Guid id, [FromBodyAndUri] NewRoomMessage model)
    {
      // This reuses the NewRoomMessage model used by SendMessage, with the route room id again
      // overwriting the body Id.
      model.Id = id;
      // Issue creation goes through the issues service, not the messages service, but the result
      // is presented the same way as other room events.
      var issue = _roomIssuesApplicationService.CreateIssueEvent(model.Id, model.Content, model.Attachments);

      _unitOfWork.SaveChanges();
      return Content(HttpStatusCode.Created, _presenter.PresentRoomEvent(issue));
    }

    /// <summary>
    /// Resolves issue
    /// </summary>
    /// <param name="id">Group message ID</param>
    [HttpPost]
    [Route("rooms/messages/{id}/resolve-issue")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.Created, typeof(RestModels.Resources.Chat.RoomEvents.IssueResolvedEvent))]
    [SwaggerResponse(HttpStatusCode.NoContent, null)]
    public IHttpActionResult ResolveIssue([FromUri][Required] Guid id)
    {
      // When the service returns null, the response is 204 with no body; otherwise it is 201 with
      // the presented event. The cast to IHttpActionResult is needed because the two conditional
      // branches have different result types.
      var issue = _roomIssuesApplicationService.ResolveIssue(id);
      _unitOfWork.SaveChanges();
      return issue != null ? Content(HttpStatusCode.Created, _presenter.PresentRoomEvent(issue)) : (IHttpActionResult)StatusCode(HttpStatusCode.NoContent);
    }

    /// <summary>
    /// Closes issue
    /// </summary>
    /// <param name="id">Group message ID</param>
    [HttpPost]
    [Route("rooms/messages/{id}/close-issue")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.Created, typeof(RestModels.Resources.Chat.RoomEvents.IssueClosedEvent))]
    [SwaggerResponse(HttpStatusCode.NoContent, null)]
    public IHttpActionResult CloseIssue([FromUri][Required] Guid id)
    {
      // Uses the same null-to-204, event-to-201 rule as ResolveIssue.
      var issue = _roomIssuesApplicationService.CloseIssue(id);
      _unitOfWork.SaveChanges();
      return issue != null ? Content(HttpStatusCode.Created, _presenter.PresentRoomEvent(issue)) : (IHttpActionResult)StatusCode(HttpStatusCode.NoContent);
    }

    /// <summary>
    /// Reopens issue
    /// </summary>
    /// <param name="id">Group message ID</param>
    [HttpPost]
    [Route("rooms/messages/{id}/reopen-issue")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.Created, typeof(RestModels.Resources.Chat.RoomEvents.IssueReopenEvent))]
    [SwaggerResponse(HttpStatusCode.NoContent, null)]
    public IHttpActionResult ReopenIssue([FromUri][Required] Guid id)
    {
      // Follows the same pattern: save first, then return 201 with the event or 204 when the
      // service returns null.
      var issue = _roomIssuesApplicationService.ReopenIssueEvent(id);
      _unitOfWork.SaveChanges();
      return issue != null ? Content(HttpStatusCode.Created, _presenter.PresentRoomEvent(issue)) : (IHttpActionResult)StatusCode(HttpStatusCode.NoContent);
    }

    /// <summary>
    /// Gets paginated collection of room issues
    /// </summary>
    /// <param name="model">URI parameters</param>
    [HttpGet]
    [Route("rooms/{id}/issues")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<Tallarel.Helpdesk.RestModels.Resources.Chat.RoomIssue>))]
    public IHttpActionResult GetRoomIssues([FromUri] GetRoomIssueCollectionQueryParams model)
    {
      // Unlike the private-message list, a missing Order is passed on as null rather than replaced
      // with a default. Filter is also passed as received and may be null.
      var orderArgs   = model.Order?.AsOrder();
      // When no Limit is given, int.MaxValue is used as the page size, so everything after Offset
      // is returned.
      int limit       = model.Limit ?? int.MaxValue;
      var retrieved   = _roomEventApplicationService.GetIssues(model.Id, model.Filter, orderArgs);
      // Paging is applied to the tickets the service returns, and each ticket on the page is
      // mapped with ToRoomIssue instead of the presenter.
      var apiRetrieved= new PaginationResult<DomainModel.Tickets.Ticket>(retrieved, model.Offset, limit).Cast(x => x.ToRoomIssue());
      return Ok(apiRetrieved);
    }
  }
}
