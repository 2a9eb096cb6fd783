/*
 * Presents a room conversation together with a description of its room. After the base fields are
 * set, the room is looked up by id in the chat context. A complaint room gets its manager,
 * complainant, status, current issue and the latest resolve event of an open issue, and any other
 * room gets only its manager. When no room with that id is found, the Room property is left unset.
 * Members are presented once, and the same array is reused in the room description.
 */
using System.Linq;
using Tallarel.Helpdesk.Chat;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestApiUser = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public class RoomConversationPresenter : LastConversationPresenter<Application.Chat.RoomConversation, RestModels.Resources.Chat.RoomConversation>
    {
        private readonly IPresenter<User, RestApiUser> _userPresenter;
        private readonly IPresenter<DomainModel.Chat.RoomEvents.IssueCreatedEvent, RestModels.Resources.Chat.RoomEvents.IssueCreatedEvent> _issueCreatedEventPresenter;
        private readonly IPresenter<DomainModel.Chat.RoomEvents.IssueResolvedEvent, RestModels.Resources.Chat.RoomEvents.IssueResolvedEvent> _issueResolvedEventPresenter;
        private readonly IChatContext _context;
        private readonly IRoomEventRepository _roomEventRepository;

        public RoomConversationPresenter(
            IChatContext context,
            IPresenter<User, RestApiUser> userPresenter,
            IPresenter<DomainModel.Chat.RoomEvents.IssueCreatedEvent, RestModels.Resources.Chat.RoomEvents.IssueCreatedEvent> issueCreatedEventPresenter,
            IPresenter<DomainModel.Chat.RoomEvents.IssueResolvedEvent, RestModels.Resources.Chat.RoomEvents.IssueResolvedEvent> issueResolvedEventPresenter,
            IRoomEventRepository roomEventRepository)
        {
            _userPresenter = userPresenter;
            _issueCreatedEventPresenter = issueCreatedEventPresenter;
            _issueResolvedEventPresenter = issueResolvedEventPresenter;
            _roomEventRepository = roomEventRepository;
            _context = context;
        }

        public override RestModels.Resources.Chat.RoomConversation Present(Application.Chat.RoomConversation presentable)
        {
            var presentedConversation = base.Present(presentable);
            // FirstOrDefault returns null when the context holds no room with this id, and the
            // branches below rely on that null.
            var room = _context.Rooms.FirstOrDefault(x => x.Id == presentable.RoomId);

            presentedConversation.HasUnreadEvents = presentable.HasUnreadEvents;
            presentedConversation.RoomId = presentable.RoomId;
            presentedConversation.Title = presentable.Title;
            // ToArray presents the members once here; the room objects below share this array
            // instead of mapping the members again.
            presentedConversation.Members = presentable.Members.Select(_userPresenter.Present).ToArray();
            // The complaint room check must come before the generic branch, because a matched
            // complaint room is also non-null and would otherwise get only the plain room fields.
            if (room is DomainModel.Chat.ComplaintRoom complaintRoom)
            {
                DomainModel.Chat.RoomEvents.IssueResolvedEvent complaintRoomLastResolveDataEvent = null;
                // A resolve event is looked up only while an issue is open and a current issue
                // exists; in every other case ResolvedBy stays null.
                if (complaintRoom.RoomStatus == ComplaintRoomStatus.IssueOpen && complaintRoom.CurrentIssue != null)
                {
                    complaintRoomLastResolveDataEvent = _roomEventRepository.GetLastResolveEvent(complaintRoom.CurrentIssue.Ticket);
                }
                // CurrentIssue is presented unless the status is NoIssue, and ResolvedBy only when
                // a resolve event was found above; the title and members repeat those of the
                // conversation.
                presentedConversation.Room = new RestModels.Resources.Chat.ComplaintRoom
                {
                    Id = presentable.RoomId,
                    Members = presentedConversation.Members,
                    Title = presentedConversation.Title,
                    Manager = _userPresenter.Present(complaintRoom.Manager),
                    Complainant = _userPresenter.Present(complaintRoom.Complainant),
                    RoomStatus = complaintRoom.RoomStatus,
                    CurrentIssue = complaintRoom.RoomStatus == ComplaintRoomStatus.NoIssue ? null : _issueCreatedEventPresenter.Present(complaintRoom.CurrentIssue),
                    ResolvedBy = complaintRoomLastResolveDataEvent == null ? null : _issueResolvedEventPresenter.Present(complaintRoomLastResolveDataEvent)
                };
            }
            else if (room != null)
            {
                // Ordinary rooms carry no status or issue data, just the shared fields and their
                // manager.
                presentedConversation.Room = new RestModels.Resources.Chat.ChatRoom
                {
                    Id = presentable.RoomId,
                    Members = presentedConversation.Members,
                    Title = presentedConversation.Title,
                    Manager = _userPresenter.Present(room.Manager)
                };
            }

            return presentedConversation;
        }
    }
}
