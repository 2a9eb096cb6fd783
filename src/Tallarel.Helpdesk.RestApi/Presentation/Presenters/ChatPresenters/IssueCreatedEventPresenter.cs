/*
 * Converts a domain issue-created room event into its REST form and embeds the events that
 * resolved and closed the issue. The ResolvedBy link decides whether the room event repository is
 * asked for the ticket's closed event. Each related event found is rendered by its own injected
 * presenter. The base fields come from RoomEventPresenter.Present. After that, the sender,
 * content, current user's read status, attachments sorted by Order and the ticket display id are
 * filled in. IssueReopenEventPresenter takes a presenter of this same shape to embed the creating
 * event.
 */
using System.Linq;
using Tallarel.Helpdesk.Chat.Services;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestFileNS = Tallarel.Helpdesk.RestModels.Resources.Files;
using RestRoomEvents = Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class IssueCreatedEventPresenter : IPresenter<IssueCreatedEvent, RestRoomEvents.IssueCreatedEvent>
    {
        private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;
        private readonly IPresenter<File, RestFileNS.File> _filePresenter;
        private readonly IPresenter<IssueClosedEvent, RestRoomEvents.IssueClosedEvent> _issueClosedEventPresenter;
        private readonly IPresenter<IssueResolvedEvent, RestRoomEvents.IssueResolvedEvent> _issueResolvedEventPresenter;
        private readonly IRoomEventRepository _roomEventRepository;
        private readonly IRoomEventReadStatusService _roomEventReadStatusService;

        public IssueCreatedEventPresenter(
            IRoomEventReadStatusService roomEventReadStatusService, 
            IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter,
            IPresenter<File, RestFileNS.File> filePresenter,
            IPresenter<IssueClosedEvent, RestRoomEvents.IssueClosedEvent> issueClosedEventPresenter,
            IPresenter<IssueResolvedEvent, RestRoomEvents.IssueResolvedEvent> issueResolvedEventPresenter,
            IRoomEventRepository roomEventRepository)
        {
            _roomEventReadStatusService = roomEventReadStatusService;
            _userPresenter = userPresenter;
            _filePresenter = filePresenter;
            _issueClosedEventPresenter = issueClosedEventPresenter;
            _issueResolvedEventPresenter = issueResolvedEventPresenter;
            _roomEventRepository = roomEventRepository;
        }

        public RestRoomEvents.IssueCreatedEvent Present(IssueCreatedEvent presentable)
        {
            if (presentable == null)
            {
                return null;
            }

            // The `as` cast leaves resolvedEvent null when ResolvedBy is null or of another type,
            // and the resolution is then omitted.
            IssueResolvedEvent resolvedEvent = presentable.ResolvedBy as IssueResolvedEvent;
            // The closed event is looked up only for resolved issues. An unresolved issue skips
            // the repository call, and ClosedBy stays null.
            IssueClosedEvent closedEvent = resolvedEvent == null ? null : _roomEventRepository.GetIssueClosedEvent(presentable.Ticket);

            RestRoomEvents.IssueCreatedEvent operation =
                RoomEventPresenter.Present<IssueCreatedEvent, RestRoomEvents.IssueCreatedEvent>(presentable);

            operation.User = _userPresenter.Present(presentable.Sender);
            operation.Content = presentable.Content;
            // ClosedBy and ResolvedBy are each null unless their event was found, so clients must
            // expect either to be absent.
            operation.ClosedBy = closedEvent == null ? null : _issueClosedEventPresenter.Present(closedEvent);
            operation.ResolvedBy = resolvedEvent == null ? null : _issueResolvedEventPresenter.Present(resolvedEvent);
            operation.IsRead = _roomEventReadStatusService.IsReadByCurrentUser(presentable);

            // Attachments are used only when HasAttachments equals true, and a null list falls
            // back to an empty array. The result is therefore a list, possibly empty, sorted by
            // Order before each file is presented. For example, files with Order 2, 0, 1 come out
            // as 0, 1, 2.
            operation.Attachments = ((presentable.HasAttachments == true ? presentable.Attachments : null) ?? new File[0])
                .OrderBy(f => f.Order).Select(_filePresenter.Present).ToList();
  
            operation.IssueDisplayId = presentable.Ticket.DisplayId;

            return operation;
        }
    }
}
