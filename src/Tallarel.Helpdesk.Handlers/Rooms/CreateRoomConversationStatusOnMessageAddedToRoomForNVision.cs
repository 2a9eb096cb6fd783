using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.LastConversations;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Chat;

namespace Tallarel.Helpdesk.Handlers.Rooms
{
    /// <summary>
    /// Dates each annotation-capable member's nVision conversation entry of the room by the new
    /// message, then passes the event on to the chat event queue.
    /// </summary>
    public class CreateRoomConversationStatusOnMessageAddedToRoomForNVision : IHandle<MessageAddedToRoom>
    {
        private readonly LastConversationAddingService _lastConversationAddingService;
        private readonly IRoomRepository _roomRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IChatEventsContext _chatEventsContext;

        public CreateRoomConversationStatusOnMessageAddedToRoomForNVision(IRoomRepository roomRepository,
            LastConversationAddingService lastConversationAddingService, IUnitOfWork unitOfWork,
            IChatEventsContext chatEventsContext)
        {
            _roomRepository = roomRepository;
            _lastConversationAddingService = lastConversationAddingService;
            _unitOfWork = unitOfWork;
            _chatEventsContext = chatEventsContext;
        }

        public void Handle(MessageAddedToRoom domainEvent)
        {
            var room = _roomRepository.Get(domainEvent.RoomId);
            var message = room.Events.Single(e => e.Id == domainEvent.MessageEvent.Id);

            // Only the date moves; the room details stay as the last room update left them.
            foreach (var user in room.Members.ToList().Where(u => u.CanReceiveAnnotation()))
            {
                _lastConversationAddingService.AddOrUpdateForNVision(room, user, message.CreationDate, true);
            }

            // Saved before the event is queued, so anything that consumes the queue sees the
            // stored state.
            _unitOfWork.SaveChanges();
            _chatEventsContext.Enqueue(domainEvent);
        }
    }
}
