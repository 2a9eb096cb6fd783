/*
 * Handles a request for one user's conversation entry of a room. It loads the room, finds the
 * requested message among its events and loads the user even if deleted. It then adds or updates
 * that user's entry, dated by the message's creation time. Changes are saved, then the request
 * event itself is queued on the chat events context.
 */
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
    /// ConnectPro: the requested user's conversation entry of the room, dated by the message.
    /// </summary>
    public class CreateRoomConversationStatusOnRequestForConnectPro : IHandle<RequestRoomConversationStatus>
    {
        private readonly LastConversationAddingService _lastConversationAddingService;
        private readonly IRoomRepository _roomRepository;
        private readonly IUserService _userService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IChatEventsContext _chatEventsContext;

        public CreateRoomConversationStatusOnRequestForConnectPro(IRoomRepository roomRepository, IUserService userService,
            LastConversationAddingService lastConversationAddingService, IUnitOfWork unitOfWork,
            IChatEventsContext chatEventsContext)
        {
            _roomRepository = roomRepository;
            _userService = userService;
            _lastConversationAddingService = lastConversationAddingService;
            _unitOfWork = unitOfWork;
            _chatEventsContext = chatEventsContext;
        }

        public void Handle(RequestRoomConversationStatus domainEvent)
        {
            var room = _roomRepository.Get(domainEvent.RoomId);
            // Single throws when the room holds no event with the requested message id, or more
            // than one. The request must therefore name a message of that room.
            var message = room.Events.Single(e => e.Id == domainEvent.MessageId);

            // GetWithDeleted lets the entry be made for a user marked deleted as well. Unlike the
            // message-added handler, only this one user is updated, not every member.
            _lastConversationAddingService.AddOrUpdateForConnectPro(room, _userService.GetWithDeleted(domainEvent.UserId), message.CreationDate);

            // Save precedes Enqueue, so the queued event never runs ahead of the stored entry.
            _unitOfWork.SaveChanges();
            _chatEventsContext.Enqueue(domainEvent);
        }
    }
}
