/*
 * Serves the chat private-message endpoints under the "chat" route prefix: fetching one message or
 * its readers, listing messages from a user page by page, finding senders with unread messages,
 * marking messages read, sending typing notices and sending messages. Each action starts with
 * RequireChatAuthentication. All actions except GetMessage and NotifyUserTyping then throw
 * ForbiddenException when ChatIsEnabled is false. The actual work goes to
 * MessageApplicationService, and domain results are turned into API models through the presenter
 * facade. Write actions call _unitOfWork.SaveChanges first and only then enqueue the returned
 * MessageRead events on _chatEventsContext, so a failed save means nothing is enqueued.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.Chat.Ordering;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestModels.New.Chat;
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
  /// <summary>
  /// Endpoints related to private messages chat functionality
  /// </summary>
  [RoutePrefix("chat")]
  public class ChatPrivateMessagesController : ApiController
  {
    /// <summary>
    /// Read only for its ChatIsEnabled flag, which decides whether most actions may run at all.
    /// </summary>
    private readonly IActiveModulesConfig _chatConfig;
    private readonly IChatEventsContext _chatEventsContext;
    private readonly MessageApplicationService _messageApplicationService;
    private readonly IOriginContext _originContext;
    private readonly IPresenterFacade _presenter;
    private readonly IUserService _userService;
    /// <summary>
    /// Committed explicitly by the writing actions; the read actions never call SaveChanges.
    /// </summary>
    private readonly IUnitOfWork _unitOfWork;

    /// <summary>
    /// Initializes new instance of <see cref="ChatPrivateMessagesController"/>
    /// </summary>
    public ChatPrivateMessagesController(IUserService userService,
                                         MessageApplicationService messageApplicationService,
                                         IActiveModulesConfig chatConfig,
                                         IUnitOfWork unitOfWork,
                                         IPresenterFacade presenter,
                                         IChatEventsContext chatEventsContext,
                                         IOriginContext originContext)
    {
      _userService               = userService;
      _messageApplicationService = messageApplicationService;
      _chatConfig                = chatConfig;
      _unitOfWork                = unitOfWork;
      _presenter                 = presenter;
      _chatEventsContext         = chatEventsContext;
      _originContext             = originContext;
    }

    /// <summary>
    /// Gets single private message.
    /// </summary>
    /// <param name="model">URI parameters</param>
    [HttpGet]
    [Route("messages/{id}")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.OK, typeof(PrivateMessage))]
    public IHttpActionResult GetMessage([FromUri] Core.Domain.Model.Rest.GetItem<Guid> model)
    {
      // The identity returned here is discarded. Unlike GetMessageReaders and the other reads,
      // this action does not check ChatIsEnabled.
      this.RequireChatAuthentication();

      // Only the message id goes to the service; the domain message it returns is then mapped by
      // the presenter's dedicated private-message method.
      DomainModel.Chat.PrivateMessage dbModel      = _messageApplicationService.GetMyPrivateMessage(model.Id);
      PrivateMessage apiRetrieved = _presenter.PresentPrivateMessage(dbModel);
      return Ok(apiRetrieved);
    }

    /// <summary>
    /// Get users who read the message from the sender account.
    /// <para>Results depend on authorized user and her permission.</para>
    /// <para>Agent can see any message send from him/her and any message to him/her.</para>
    /// <para>Requester can see only his/her messages to other.</para>
    /// </summary>
    /// <param name="model">URI parameters</param>
    [HttpGet]
    [Route("messages/{id}/readers")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.OK, typeof(PrivateMessageRead))]
    public IHttpActionResult GetMessageReaders([FromUri] Core.Domain.Model.Rest.GetItem<Guid> model)
    {
      this.RequireChatAuthentication();

      // The check comes after authentication and before any service call, so a disabled chat
      // returns 403 without touching data.
      if(!_chatConfig.ChatIsEnabled)
      {
        throw new ForbiddenException("Chat is disabled");
      }

      DomainModel.Chat.PrivateMessages.ConversationMessage dbModel = _messageApplicationService.GetMessageRead(model.Id);
      // This uses the generic Present with explicit source and target types rather than a
      // dedicated presenter method.
      PrivateMessageRead                                  apiRetrieved = _presenter.Present<DomainModel.Chat.PrivateMessages.ConversationMessage, PrivateMessageRead>(dbModel);
      return Ok(apiRetrieved);
    }

    /// <summary>
    /// Gets paginated collection of private messages
    /// </summary>
    /// <param name="model">URI parameters</param>
    [HttpGet]
    [Route("users/{id}/messages")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<PrivateMessage>))]
    public IHttpActionResult GetMessages([FromUri]  GetPrivateMessageCollectionQueryParams model)
    {
      this.RequireChatAuthentication();
      if(!_chatConfig.ChatIsEnabled)
      {
        throw new ForbiddenException("Chat is disabled");
      }

      // When no Limit is given, int.MaxValue is passed as the page size, so everything after
      // Offset is returned.
      int                       limit     = model.Limit    ?? int.MaxValue;
      PrivateMessageSpecification queryArgs = model.Filter ?? new PrivateMessageSpecification();
      // Senders is always overwritten with the route user id, so any Senders sent in the client
      // filter are dropped. For example, users/7/messages with Senders [3,4] queries only sender
      // 7.
      queryArgs.Senders = new[] { model.Id };
      // When the client sends no ordering, a default PrivateMessageOrdering is used and converted
      // with AsOrder.
      PrivateMessageOrdering orderArgs = model.Order ?? new PrivateMessageOrdering();

      // The service returns the full matching sequence, and PaginationResult applies Offset and
      // limit to it.
      PaginationResult<DomainModel.Chat.PrivateMessage> dbRetrieved  = new PaginationResult<DomainModel.Chat.PrivateMessage>(_messageApplicationService.GetMyPrivateMessages(queryArgs, orderArgs.AsOrder()), model.Offset, limit);
      // Cast maps each domain message on the page through the presenter and keeps the paging data.
      PaginationResult<PrivateMessage>            apiRetrieved = dbRetrieved.Cast(x => _presenter.PresentPrivateMessage(x));
      return Ok(apiRetrieved);
    }

    /// <summary>
    /// Gets users who sent messages that are not read yet
    /// </summary>
    [HttpGet]
    [Route("users/with-new-messages")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.OK, typeof(int[]))]
    public IHttpActionResult GetUsersWithNewMessages()
    {
      this.RequireChatAuthentication();
      if(!_chatConfig.ChatIsEnabled)
      {
        throw new ForbiddenException("Chat is disabled");
      }

      // Only IsRead is set; every other criterion keeps its default, so the query is not narrowed
      // to any sender.
      PrivateMessageSpecification queryArgs = new PrivateMessageSpecification
      {
        IsRead = false
      };

      // Sender ids are deduplicated. For example, unread messages from users 5, 5 and 9 give [5,
      // 9]. With no unread messages the result is an empty array.
      int[] retrieved = _messageApplicationService.GetMyPrivateMessages(queryArgs)
                                                  .Select(x => x.Sender.Id)
                                                  .Distinct()
                                                  .ToArray();

      return Ok(retrieved);
    }

    /// <summary>
    /// Set as read all messages received from the user
    /// </summary>
    [HttpPost]
    [Route("users/{id}/mark-all-messages-as-read")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.NoContent, null)]
    public IHttpActionResult GetUsersWithNewMessages([FromUri] Core.Domain.Model.Rest.GetItem<int> model)
    {
      this.RequireChatAuthentication();
      if(!_chatConfig.ChatIsEnabled)
      {
        throw new ForbiddenException("Chat is disabled");
      }

      // This POST action shares its name with the parameterless GET above; the two are told apart
      // by their route attributes and parameters. The service returns the MessageRead events
      // produced by marking messages from model.Id.
      IReadOnlyList<Tallarel.Helpdesk.Chat.DomainEvents.MessageRead> events = _messageApplicationService.MarkAllMessagesAsReadFrom(model.Id);
      // The save must come before enqueueing, so that events are published only after the changes
      // are written.
      _unitOfWork.SaveChanges();

      // An empty event list enqueues nothing, and the response is still 204.
      foreach(Tallarel.Helpdesk.Chat.DomainEvents.MessageRead e in events)
      {
        _chatEventsContext.Enqueue(e);
      }

      return StatusCode(HttpStatusCode.NoContent);
    }

    /// <summary>
    /// Notifies to specified user that user is typing new message to all active channels created to selected user
    /// </summary>
    [HttpPost]
    [Route("messages/typing")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.NoContent, null)]
    public IHttpActionResult NotifyUserTyping([FromBody] UserMessageTyping model)
    {
      this.RequireChatAuthentication();

      // The typing event is built from the room id, the receiver id and the request origin. The
      // service layer is not called here, and ChatIsEnabled is not checked.
      _chatEventsContext.Enqueue(new Tallarel.Helpdesk.Chat.DomainEvents.UserIsTyping(model.RoomId, model.ReceiverId, _originContext.Origin));
      _unitOfWork.SaveChanges();
      return StatusCode(HttpStatusCode.NoContent);
    }

    /// <summary>
    /// Send new message
    /// </summary>
    /// <param name="id">Sender ID</param>
    /// <param name="model">Body</param>
    [HttpPost]
    [Route("users/{id}/send-message")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.OK, typeof(Core.Domain.Model.Rest.GetItem<Guid>))]
    public IHttpActionResult SendMessage(
            [FromUri] [Required] int id,
            [FromBodyAndUri] NewPrivateMessage model)
    {
      // The route id overwrites any Id bound from the body, so the URI value always wins.
      model.Id = id;
      // The identity is kept here because the permission check below needs the authorized user's
      // id.
      UserIdentity authorizedIdentity = this.RequireChatAuthentication();

      if(!_chatConfig.ChatIsEnabled)
      {
        throw new ForbiddenException("Chat is disabled");
      }

      // The route id goes in as the first argument and the caller's user id as the second. A false
      // result stops the action with 403 before anything is sent.
      if(!_userService.CanSendMessageToReceiver(model.Id, authorizedIdentity.User.Id))
      {
        throw new ForbiddenException("Cannot send message");
      }

      // The same route id is the target passed to the service along with the content and
      // attachments. The new message's Guid is returned.
      Guid messageId = _messageApplicationService.SendPrivateMessage(model.Content, model.Id, model.Attachments);
      _unitOfWork.SaveChanges();
      // The response is 201 Created, and its body carries only the new message's Guid wrapped in a
      // GetItem.
      return Content(HttpStatusCode.Created, new Core.Domain.Model.Rest.GetItem<Guid>
      {
        Id = messageId
      });
    }

    /// <summary>
    /// Set  message as read.
    /// </summary>
    /// <param name="model">URI parameters</param>
    [HttpPost]
    [Route("messages/{id}/set-as-read")]
    [TallarelChatAuthorize]
    [SwaggerResponse(HttpStatusCode.NoContent, null)]
    public IHttpActionResult SetMessagesAsRead([FromUri] Core.Domain.Model.Rest.GetItem<Guid> model)
    {
      this.RequireChatAuthentication();
      if(!_chatConfig.ChatIsEnabled)
      {
        throw new ForbiddenException("Chat is disabled");
      }

      // SetAsRead may return null, handled below. In that case the changes are still saved,
      // nothing is enqueued, and the response is still 204.
      Tallarel.Helpdesk.Chat.DomainEvents.MessageRead @event = _messageApplicationService.SetAsRead(model.Id);
      _unitOfWork.SaveChanges();

      if(@event != null)
      {
        _chatEventsContext.Enqueue(@event);
      }

      return StatusCode(HttpStatusCode.NoContent);
    }
  }
}
