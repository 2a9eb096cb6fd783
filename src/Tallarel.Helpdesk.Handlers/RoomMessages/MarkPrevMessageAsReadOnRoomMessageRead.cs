/*
 * When a user reads one room message, this finds that room's message events the user has not read,
 * up to the read message's creation time, oldest first. Each of them is marked read through the
 * room messages application service. The origin context is set to the reader before any of this.
 * Changes are saved once, and only then is each resulting read event queued on the chat events
 * context.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Filters.RoomEventFilters;
using Tallarel.Helpdesk.Chat.Ordering.RoomEvents;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Handlers.RoomMessages
{
    /// <summary>
    /// Reading one room message also marks every earlier message of that room the reader has not
    /// read as read, as a private message read does for the messages of its sender.
    /// </summary>
    public class MarkPrevMessageAsReadOnRoomMessageRead : IHandle<RoomMessageRead>
    {
        private readonly IOriginContext _originContext;
        private readonly IRoomEventRepository _roomEventRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;
        private readonly IChatEventsContext _chatEventsContext;
        private readonly RoomMessagesApplicationService _roomMessagesApplicationService;

        public MarkPrevMessageAsReadOnRoomMessageRead(IRoomEventRepository roomEventRepository,
            IUserService userService,
            IUnitOfWork unitOfWork,
            IOriginContext originContext,
            IChatEventsContext chatEventsContext,
            RoomMessagesApplicationService roomMessagesApplicationService)
        {
            _roomEventRepository = roomEventRepository;
            _userService = userService;
            _unitOfWork = unitOfWork;
            _originContext = originContext;
            _chatEventsContext = chatEventsContext;
            _roomMessagesApplicationService = roomMessagesApplicationService;
        }

        public void Handle(RoomMessageRead domainEvent)
        {
            // The reader is the current user of what follows.
            _originContext.Origin = new Origin(OriginType.User) { User = _userService.GetWithDeleted(domainEvent.UserId) };

            // If this lookup yields null, reading CreationDate below throws before anything is
            // changed.
            var readMessage = _roomEventRepository.Get(domainEvent.MessageId);
            // The filters narrow the events to this room, to those the reader has not read, and to
            // those up to the read message's timestamp. Whether that bound is inclusive rests with
            // ToTimestampFilter. Events that are not MessageEvent are dropped after the query.
            var notReadMessages = _roomEventRepository.Get(new IFilter<RoomEvent>[]
                {
                    new RoomFilter(domainEvent.RoomId),
                    new MessageNotReadByUserFilter(domainEvent.UserId),
                    new ToTimestampFilter(readMessage.CreationDate)
                }, new CreationDateOrder(asc: true))
                .OfType<MessageEvent>()
                .ToArray();

            // Sized to the candidate count, but it only gets the messages SetAsRead reports as
            // changed. For example, three candidates where SetAsRead returns null for one give two
            // queued events.
            var changedMessages = new List<RoomMessageRead>(notReadMessages.Length);
            foreach (var notRead in notReadMessages)
            {
                var changed = _roomMessagesApplicationService.SetAsRead(notRead);
                if (changed != null)
                {
                    changedMessages.Add(changed);
                }
            }

            // Saved once before the read events are queued, so no event points to unsaved state.
            _unitOfWork.SaveChanges();

            // Events are queued in ascending creation order, the order the query returned them in.
            foreach (var changedMessage in changedMessages)
            {
                _chatEventsContext.Enqueue(changedMessage);
            }
        }
    }
}
