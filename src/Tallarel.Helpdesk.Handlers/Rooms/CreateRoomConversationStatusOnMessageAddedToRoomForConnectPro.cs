/*
 * On a message added to a room, this loads the room and finds the added message among its events.
 * It then updates the conversation entries of the room's members in a single call, dated by that
 * message's creation time. Changes are saved before the domain event is queued on the chat events
 * context.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.LastConversations;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.HelpDesk.Domain.Interface.Chat;

namespace Tallarel.Helpdesk.Handlers.Rooms
{
    /// <summary>
    /// ConnectPro: dates the conversation entries of the room's members by the new message in one
    /// pass, then passes the event on to the chat event queue.
    /// </summary>
    public class CreateRoomConversationStatusOnMessageAddedToRoomForConnectPro : IHandle<MessageAddedToRoom>
    {
        private readonly LastConversationAddingService _lastConversationAddingService;
        private readonly IRoomRepository _roomRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IChatEventsContext _chatEventsContext;

        public CreateRoomConversationStatusOnMessageAddedToRoomForConnectPro(IRoomRepository roomRepository,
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
            // Single throws when the room has no event with the message's id, or has more than
            // one. The message must therefore already be part of the loaded room.
            var message = room.Events.Single(e => e.Id == domainEvent.MessageEvent.Id);

            // Members are copied with ToList before being handed over, so the service gets a list
            // of its own rather than the room's collection.
            _lastConversationAddingService.AddOrUpdateForConnectPro(room, room.Members.ToList(), message.CreationDate);

            // Saved before queuing, so a consumer of the queue sees the stored entries.
            _unitOfWork.SaveChanges();
            _chatEventsContext.Enqueue(domainEvent);
        }
    }
}
