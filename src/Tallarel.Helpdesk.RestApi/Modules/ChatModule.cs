/*
 * Serves the chat REST API under /chat: user lookup, private messages, read state, favorite
 * contacts and support users. Almost every route requires an authenticated user and throws
 * ForbiddenException when chatConfig reports chat as disabled. /is-enabled needs neither check,
 * and /messages/{id} and /support-users skip the chat check. List routes page their results with
 * PaginationResult and map them to REST resources through the presenter. Every route that changes
 * state calls unitOfWork.SaveChanges after the service call and before replying.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.Chat;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.Chat.Ordering;
using Tallarel.Helpdesk.Chat.Users;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.Pagination;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestApi.Presentation;
using Tallarel.Helpdesk.RestModels.New.Chat;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.UnitOfWork;
using Nancy;
using Nancy.ModelBinding;

namespace Tallarel.Helpdesk.RestApi.Modules
{
    public class ChatModule : NancyModule
    {                                                      
        public ChatModule(MessageApplicationService messageApplicationService,
                          FavoriteGroupApplicationService favoriteApplicationService,
                          SupportGroupApplicationService supportGroupApplicationService,
                          IChatUserDomainService chatUserDomainService,
                          IChatConfig chatConfig,
                          IUnitOfWork unitOfWork, 
                          IPresenterFacade presenter) : base("/chat")
        {       
            // Answers without authentication or the chat check, returning the current
            // ChatIsEnabled flag as { isEnabled }.
            Get["/is-enabled"] = _ => Response.AsJson(new
            {
                isEnabled = chatConfig.ChatIsEnabled
            });

            Post["/session-update"] = _ =>
            {
                // Here the chat check comes before authentication, so a disabled chat throws
                // ForbiddenException even for unauthenticated callers; otherwise the route only
                // confirms authentication and returns 204.
                if (!chatConfig.ChatIsEnabled)
                    throw new ForbiddenException("Chat is disabled");

                this.RequireAuthentication();
                return HttpStatusCode.NoContent;
            };            

            Get["/users"] = _ =>
            {
                this.RequireAuthentication();
                
                if (!chatConfig.ChatIsEnabled)
                    throw new ForbiddenException("Chat is disabled");

                var requestParams = this.Bind<GetCollectionQueryParams<ChatUserSpecification>>();
                // A null Limit becomes int.MaxValue, so the whole filtered list fits in one page.
                var limit = requestParams.Limit ?? int.MaxValue;
                // With no filter the specification is null, and null is what Get receives.
                var specification = requestParams.Filter?.AsEnumerableFilters;

                var chatUsers = chatUserDomainService.Get(specification);
                // The users are read into a list and wrapped with AsQueryable so PaginationResult
                // can page them in memory; Cast then maps each ChatUser on the page to its REST
                // form.
                var paginationResult = new PaginationResult<ChatUser>(chatUsers.ToList().AsQueryable(), requestParams.Offset, limit)
                                                        .Cast<RestModels.Resources.Chat.ChatUser>(presenter.Present);
                                                
                return Response.AsJson(paginationResult);
            };

            Get["/users/{id}"] = _ =>
            {
                this.RequireAuthentication();

                if (!chatConfig.ChatIsEnabled)
                    throw new ForbiddenException("Chat is disabled");

                var messageRequestParams = this.Bind<GetItem<int>>();

                var userId = messageRequestParams.Id;
                // Here {id} is an int user id, unlike the Guid message ids under /messages.
                var chatUser = presenter.Present<Tallarel.Helpdesk.Chat.Users.ChatUser, RestModels.Resources.Chat.ChatUser>(chatUserDomainService.Get(userId));

                return Response.AsJson(chatUser);
            };

            Post["/users/{id}/send-message"] = _ =>
            {
                this.RequireAuthentication();

                if (!chatConfig.ChatIsEnabled)
                    throw new ForbiddenException("Chat is disabled");

                var newMessage = this.Bind<NewPrivateMessage>();
                
                // Nancy binding also takes route values, so the {id} segment of /users/{id}
                // reaches newMessage.Id; the service returns the new message's id.
                var messageId = messageApplicationService.SendPrivateMessage(newMessage.Content, newMessage.Id);
                unitOfWork.SaveChanges();

                // Replies 201 with the new id as { messageId }.
                return Response.AsJson(new {messageId}).WithStatusCode(HttpStatusCode.Created);
            };

            Get["/users/{id}/messages"] = _ =>
            {
                this.RequireAuthentication();
                                
                if (!chatConfig.ChatIsEnabled)
                    throw new ForbiddenException("Chat is disabled");

                var queryParams = this.Bind<GetPrivateMessageCollectionQueryParams>();
                var limit = queryParams.Limit ?? int.MaxValue;

                var specification = queryParams.Filter ?? new PrivateMessageSpecification();
                
                // Senders is overwritten with the route id, so any senders given in the filter are
                // dropped; for /users/5/messages the query is limited to messages sent by user 5.
                specification.Senders = new[] {queryParams.Id};              

                // Without a requested order a default PrivateMessageOrdering is used, and its
                // AsOrder is handed to the service.
                var order = queryParams.Order ?? new PrivateMessageOrdering();        
                var messages = messageApplicationService.GetMyPrivateMessages(specification, order.AsOrder);
                var paginationResult = new PaginationResult<Tallarel.Helpdesk.DomainModel.Chat.PrivateMessage>(messages, queryParams.Offset, limit)
                                                          .Cast<RestModels.Resources.Chat.PrivateMessage>(presenter.Present);

                return Response.AsJson(paginationResult);
            };          

            Get["/users/with-new-messages"] = _ =>
            {
                this.RequireAuthentication();

                if (!chatConfig.ChatIsEnabled)
                    throw new ForbiddenException("Chat is disabled");

                var myNewMessages = messageApplicationService.GetMyPrivateMessages(new PrivateMessageSpecification {IsRead = false});
                // Collects the distinct senders of the unread messages; unread messages from users
                // 3, 3 and 7 give [3, 7].
                var idsOfSenders = myNewMessages.Select(x => x.Sender.Id).Distinct().ToList();

                return Response.AsJson(idsOfSenders);
            };

            Post["/users/{id}/mark-all-messages-as-read"] = _ =>
            {
                this.RequireAuthentication();

                if (!chatConfig.ChatIsEnabled)
                    throw new ForbiddenException("Chat is disabled");

                var messageRequestParams = this.Bind<GetItem<int>>();

                var userId = messageRequestParams.Id;
                // The route id names the other user, and all messages from that user are marked
                // read in one call.
                messageApplicationService.MarkAllMessagesAsReadFrom(userId);
                unitOfWork.SaveChanges();

                return HttpStatusCode.NoContent;                
            };

            Get["/messages/{id}"] = _ =>
            {
                this.RequireAuthentication();

                // Message ids are Guids, bound from the {id} segment.
                var messageRequestParams = this.Bind<GetItem<Guid>>();

                var messageId = messageRequestParams.Id;

                var message = messageApplicationService.GetMyPrivateMessage(messageId);
                var response = presenter.Present<Tallarel.Helpdesk.DomainModel.Chat.PrivateMessage, RestModels.Resources.Chat.PrivateMessage>(message);

                return Response.AsJson(response);
            };

            Post["/messages/{id}/set-as-read"] = _ =>
            {
                this.RequireAuthentication();

                if (!chatConfig.ChatIsEnabled)
                    throw new ForbiddenException("Chat is disabled");

                var messageRequestParams = this.Bind<GetItem<Guid>>();
                
                var messageId = messageRequestParams.Id;
                messageApplicationService.SetAsRead(messageId);
                unitOfWork.SaveChanges();

                return HttpStatusCode.NoContent;
            };

            Get["/favorites"] = _ =>
            {
                this.RequireAuthentication();

                if (!chatConfig.ChatIsEnabled)
                    throw new ForbiddenException("Chat is disabled");

                // Only the ids of favorite users are returned, not full user resources.
                return Response.AsJson(favoriteApplicationService.GetFavoriteUsers().Select(x => x.Id).ToList());                
            };

            Post["/favorites"] = _ =>
            {
                this.RequireAuthentication();

                if (!chatConfig.ChatIsEnabled)
                    throw new ForbiddenException("Chat is disabled");

                // The contact to add comes from the bound FavoriteContact's FavoriteUserId, and
                // the reply is a bare 201 with no body.
                var newContact = this.Bind<Tallarel.Helpdesk.RestModels.Resources.FavoriteContact>();
                favoriteApplicationService.AddUserToFavorites(newContact.FavoriteUserId);
                unitOfWork.SaveChanges();

                return HttpStatusCode.Created;
            };

            Delete["/favorites"] = _ =>
            {
                this.RequireAuthentication();

                if (!chatConfig.ChatIsEnabled)
                    throw new ForbiddenException("Chat is disabled");

                // Removal also binds FavoriteContact, so the user id comes from the request's body
                // or query, not from the route.
                var newContact = this.Bind<Tallarel.Helpdesk.RestModels.Resources.FavoriteContact>();
                favoriteApplicationService.RemoveUserFromFavorites(newContact.FavoriteUserId);
                unitOfWork.SaveChanges();

                return HttpStatusCode.NoContent;
            };

            Get["/support-users"] = _ =>
            {
                this.RequireAuthentication();

                // Like /favorites, this route returns only user ids.
                return Response.AsJson(supportGroupApplicationService.GetSupportUsers().Select(x => x.Id).ToList());
            };
        }
    }
}
