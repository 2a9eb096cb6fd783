/*
 * Turns a domain issue-closed room event into its REST form. The shared RoomEventPresenter.Present
 * helper builds the base REST event. The sender is then mapped through the injected user
 * presenter, and the ticket's display id is copied onto the result.
 */
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestRoomEvents = Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class IssueClosedEventPresenter : IPresenter<IssueClosedEvent, RestRoomEvents.IssueClosedEvent>
    {
        private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;

        public IssueClosedEventPresenter(IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter)
        {
            _userPresenter = userPresenter;
        }

        public RestRoomEvents.IssueClosedEvent Present(IssueClosedEvent presentable)
        {
            // A null event gives a null result, so callers must handle a missing REST event.
            if (presentable == null)
            {
                return null;
            }

            RestRoomEvents.IssueClosedEvent operation =
                RoomEventPresenter.Present<IssueClosedEvent, RestRoomEvents.IssueClosedEvent>(presentable);

            operation.User = _userPresenter.Present(presentable.Sender);
            // Ticket is read without a null check, so the event must carry a ticket.
            operation.IssueDisplayId = presentable.Ticket.DisplayId;

            return operation;
        }
    }
}
