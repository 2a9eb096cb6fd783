/*
 * Maps domain chat rooms to REST room resources and hands user and issue-event conversion to the
 * injected presenters. Present checks the room's runtime type first. Complaint rooms get their
 * complainant, status, last event date and current issue added. When a complaint room is solved,
 * the resolving event is fetched from the room event repository by the current issue's ticket.
 * Other rooms map only id, members, title and manager, and the class holds no state of its own
 * besides the injected collaborators.
 */
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    /// <summary>
    /// Presents complaint rooms with issue and resolution details, and every other room as a plain
    /// chat room.
    /// </summary>
    public sealed class RoomPresenter : IPresenter<Room, BaseRoom>
    {
        /// <summary>
        /// Used for every user field: each member, the manager and, for complaint rooms, the
        /// complainant.
        /// </summary>
        private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;
        private readonly IPresenter<DomainModel.Chat.RoomEvents.IssueCreatedEvent, RestModels.Resources.Chat.RoomEvents.IssueCreatedEvent> _issueCreatedEventPresenter;
        private readonly IPresenter<DomainModel.Chat.RoomEvents.IssueResolvedEvent, RestModels.Resources.Chat.RoomEvents.IssueResolvedEvent> _issueResolvedEventPresenter;
        private readonly IRoomEventRepository _roomEventRepository;

        /// <summary>
        /// Stores the collaborators as given, without null checks.
        /// </summary>
        public RoomPresenter(
            IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter
            , IPresenter<DomainModel.Chat.RoomEvents.IssueCreatedEvent, RestModels.Resources.Chat.RoomEvents.IssueCreatedEvent> issueCreatedEventPresenter
            , IPresenter<DomainModel.Chat.RoomEvents.IssueResolvedEvent, RestModels.Resources.Chat.RoomEvents.IssueResolvedEvent> issueResolvedEventPresenter
            , IRoomEventRepository roomEventRepository)
        {
            _userPresenter = userPresenter;
            _issueCreatedEventPresenter = issueCreatedEventPresenter;
            _issueResolvedEventPresenter = issueResolvedEventPresenter;
            _roomEventRepository = roomEventRepository;
        }

        public BaseRoom Present(Room presentable)
        {
            // The type test runs before the general mapping, so any complaint room instance takes
            // the richer branch.
            if (presentable is DomainModel.Chat.ComplaintRoom complaintRoom)
            {
                // Stays null for unresolved rooms or solved rooms without a current issue, which
                // makes ResolvedBy null in the result.
                DomainModel.Chat.RoomEvents.IssueResolvedEvent solvedEvent = null;
                // The resolving event is looked up only when the room is resolved and has a
                // current issue, which avoids a repository call for open rooms.
                var isResolved = complaintRoom.RoomStatus == ComplaintRoomStatus.IssueSolved;
                if(isResolved && complaintRoom.CurrentIssue != null)
                {
                    // The lookup is keyed by the current issue's ticket, and a null result also
                    // leaves ResolvedBy null.
                    solvedEvent = _roomEventRepository.GetLastResolveEvent(complaintRoom.CurrentIssue.Ticket);
                }

                // Members keep their source order. CurrentIssue is left out only when the status
                // is NoIssue, and ResolvedBy only when no resolving event was found.
                return new RestModels.Resources.Chat.ComplaintRoom
                {
                    Id = complaintRoom.Id,
                    Members = complaintRoom.Members.Select(_userPresenter.Present).ToArray(),
                    Title = complaintRoom.Title,
                    Manager = _userPresenter.Present(complaintRoom.Manager),
                    Complainant = _userPresenter.Present(complaintRoom.Complainant),
                    RoomStatus = complaintRoom.RoomStatus,
                    LastEventDate = complaintRoom.LastEventDate,
                    CurrentIssue = complaintRoom.RoomStatus == ComplaintRoomStatus.NoIssue ? null : _issueCreatedEventPresenter.Present(complaintRoom.CurrentIssue),
                    ResolvedBy = solvedEvent == null ? null : _issueResolvedEventPresenter.Present(solvedEvent),
                };
            }
            // Rooms that are not complaint rooms carry no status, issue or last event date.
            return new ChatRoom
            {
                Id = presentable.Id,
                Members = presentable.Members.Select(_userPresenter.Present).ToArray(),
                Title = presentable.Title,
                Manager = _userPresenter.Present(presentable.Manager)
            };
        }
    }
}
