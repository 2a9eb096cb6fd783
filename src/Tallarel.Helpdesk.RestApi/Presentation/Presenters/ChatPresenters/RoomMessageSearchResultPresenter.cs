/*
 * Presents a room message as a search result. Issue-created events, which are a kind of message
 * event, become issue search results that add the ticket's display id and a resolve date taken
 * from the ticket. Every other message becomes a plain room message result. Both carry the id as
 * text, the presented sender, the creation date, the room id and the content.
 */
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using IssueCreatedEvent = Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.IssueCreatedEvent;
using RestApiUser = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;
using MessageEvent = Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.MessageEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class RoomMessageSearchResultPresenter : IPresenter<MessageEvent, RoomEventSearchResult>
    {
        private readonly IPresenter<User, RestApiUser> _userPresenter;

        public RoomMessageSearchResultPresenter(IPresenter<User, RestApiUser> userPresenter)
        {
            _userPresenter = userPresenter;
        }

        public RoomEventSearchResult Present(MessageEvent presentable)
        {
            // The subtype check comes first; without it, issue-created events would fall through
            // to the plain result and lose their ticket data.
            if (presentable is IssueCreatedEvent issueCreatedEvent) {
                var ticket = issueCreatedEvent.Ticket;

                return new IssueCreatedSearchResult {
                    Id = issueCreatedEvent.Id.ToString(),
                    User = _userPresenter.Present(issueCreatedEvent.Sender),
                    CreationDate = issueCreatedEvent.CreationDate,
                    RoomId = issueCreatedEvent.Room.Id,
                    Content = issueCreatedEvent.Content,
                    IssueDisplayId = ticket.DisplayId,
                    ResolveDate = ticket.ToRoomIssueResolveDate()
                };
            }

            // Plain messages fill only the fields they share with the issue result and carry no
            // ticket information.
            return new RoomMessageSearchResult {
                Id = presentable.Id.ToString(),
                User = _userPresenter.Present(presentable.Sender),
                CreationDate = presentable.CreationDate,
                RoomId = presentable.Room.Id,
                Content = presentable.Content
            };
        }
    }
}
