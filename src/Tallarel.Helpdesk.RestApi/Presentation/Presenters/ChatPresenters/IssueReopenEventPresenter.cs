/*
 * Maps a domain issue-reopen room event to its REST form. The ticket's creation event is fetched
 * from the room event repository, and any IssueResolvedEvent in ResolvedBy is taken from the event
 * itself. Both are rendered by injected presenters onto a base built by
 * RoomEventPresenter.Present. The sender and the current user's read status are added alongside
 * them.
 */
using Tallarel.Helpdesk.Chat.Services;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestRoomEvents = Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class IssueReopenEventPresenter : IPresenter<IssueReopenEvent, RestRoomEvents.IssueReopenEvent>
    {
        private readonly IPresenter<IssueCreatedEvent, RestRoomEvents.IssueCreatedEvent> _issueCreatedEventPresenter;
        private readonly IPresenter<IssueResolvedEvent, RestRoomEvents.IssueResolvedEvent> _issueResolvedEventPresenter;
        private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;
        private readonly IRoomEventRepository _roomEventRepository;
        private readonly IRoomEventReadStatusService _roomEventReadStatusService;

        public IssueReopenEventPresenter(
            IRoomEventReadStatusService roomEventReadStatusService,
            IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter,
            IRoomEventRepository roomEventRepository,
            IPresenter<IssueCreatedEvent, RestRoomEvents.IssueCreatedEvent> issueCreatedEventPresenter,
            IPresenter<IssueResolvedEvent, RestRoomEvents.IssueResolvedEvent> issueResolvedEventPresenter)
        {
            _roomEventReadStatusService = roomEventReadStatusService;
            _userPresenter = userPresenter;
            _roomEventRepository = roomEventRepository;
            _issueCreatedEventPresenter = issueCreatedEventPresenter;
            _issueResolvedEventPresenter = issueResolvedEventPresenter;
        }

        public RestRoomEvents.IssueReopenEvent Present(IssueReopenEvent presentable)
        {
            // A null event returns null before any repository call is made.
            if (presentable == null)
            {
                return null;
            }

            // This repository read happens for every non-null reopen event. If it returns null,
            // CreatedEvent is left null.
            IssueCreatedEvent createdEvent = _roomEventRepository.GetIssueCreatedEvent(presentable.Ticket);
            // The `as` cast yields null when ResolvedBy is missing or of another type, which
            // leaves ResolvedBy null in the output.
            IssueResolvedEvent resolvedEvent = presentable.ResolvedBy as IssueResolvedEvent;

            RestRoomEvents.IssueReopenEvent operation =
                RoomEventPresenter.Present<IssueReopenEvent, RestRoomEvents.IssueReopenEvent>(presentable);

            operation.User = _userPresenter.Present(presentable.Sender);
            // If the injected presenter is IssueCreatedEventPresenter, presenting the created
            // event may make a second repository read for the closed event. One reopen event can
            // therefore cost two lookups.
            operation.CreatedEvent = createdEvent == null ? null : _issueCreatedEventPresenter.Present(createdEvent);
            operation.ResolvedBy = resolvedEvent == null ? null : _issueResolvedEventPresenter.Present(resolvedEvent);
            operation.IsRead = _roomEventReadStatusService.IsReadByCurrentUser(presentable);

            return operation;
        }
    }
}
