/*
 * Presents an issue-resolved room event and decides whether the client should ask for user
 * confirmation. Confirmation is needed only when all three conditions hold: the event's room is a
 * complaint room whose issue is still open, the event belongs to that room's current issue ticket,
 * and the event is the latest resolve event the repository holds for that ticket.
 * RoomEventPresenter supplies the common room event fields. The sender, read flag for the current
 * user and issue display id are then added.
 */
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.Chat.Services;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using IssueResolvedEvent = Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.IssueResolvedEvent;
using RestApiIssueResolvedEvent = Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents.IssueResolvedEvent;
using RestApiUser = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class IssueResolvedEventPresenter : IPresenter<IssueResolvedEvent, RestApiIssueResolvedEvent> {
        private readonly IPresenter<User, RestApiUser> _userPresenter;
        private readonly IRoomEventRepository _roomEventRepository;
        private readonly IRoomEventReadStatusService _roomEventReadStatusService;

        public IssueResolvedEventPresenter(
            IRoomEventReadStatusService roomEventReadStatusService,
            IPresenter<User, RestApiUser> userPresenter,
            IRoomEventRepository roomEventRepository
        ) {
            _roomEventReadStatusService = roomEventReadStatusService;
            _userPresenter = userPresenter;
            _roomEventRepository = roomEventRepository;
        }

        public RestApiIssueResolvedEvent Present(IssueResolvedEvent presentable) {
            // A null event yields a null resource, so callers can pass an absent event through.
            if (presentable == null)
                return null;

            bool needUserConfirmation = false;
            if (presentable.Room is ComplaintRoom complaintRoom &&
                complaintRoom.RoomStatus == ComplaintRoomStatus.IssueOpen) {
                var issueDisplayId = complaintRoom.CurrentIssue.Ticket.DisplayId;
                // Ticket display ids tie the event to the current issue; events for earlier issues
                // in the same room never need confirmation.
                if (presentable.Ticket.DisplayId == issueDisplayId) {
                    var lastResolveEvent = _roomEventRepository.GetLastResolveEvent(presentable.Ticket);
                    // Comparing ids means only the newest resolve event of the ticket asks for
                    // confirmation; older resolutions of the same ticket are shown without it.
                    needUserConfirmation = lastResolveEvent != null && lastResolveEvent.Id == presentable.Id;
                }
            }

            var presentIssue = RoomEventPresenter.Present<IssueResolvedEvent, RestApiIssueResolvedEvent>(presentable);
            presentIssue.User = _userPresenter.Present(presentable.Sender);
            presentIssue.IsRead = _roomEventReadStatusService.IsReadByCurrentUser(presentable);
            presentIssue.IssueDisplayId = presentable.Ticket.DisplayId;
            presentIssue.NeedUserConfirmation = needUserConfirmation;
            return presentIssue;
        }
    }
}
