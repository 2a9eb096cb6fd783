/*
 * Handles RoomUpdated by refreshing the last-conversation entry of each member allowed to receive
 * it, dated by the newest room event named in the update. It then commits and queues the event for
 * chat clients.
 */
using System.Linq;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.LastConversations;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain.Interface.Chat;

namespace Tallarel.Helpdesk.Handlers.Rooms
{
    public class CreateRoomConversationStatusOnRoomUpdatedForNVision : IHandle<RoomUpdated>
    {
        private readonly IUserService _userService;
        private readonly LastConversationAddingService _lastConversationAddingService;
        private readonly IRoomRepository _roomRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IChatEventsContext _chatEventsContext;
        
        public CreateRoomConversationStatusOnRoomUpdatedForNVision(
            IRoomRepository roomRepository,
            IUserService userService, LastConversationAddingService lastConversationAddingService,
            IUnitOfWork unitOfWork,
            IChatEventsContext chatEventsContext)
        {
            _roomRepository = roomRepository;
            _lastConversationAddingService = lastConversationAddingService;
            _unitOfWork = unitOfWork;
            _chatEventsContext = chatEventsContext;
            _userService = userService;
        }

        public void Handle(RoomUpdated domainEvent)
        {
            // Example: if the update names events created at 9:00 and 9:10 that both exist in the
            // room, eventDate is 9:10; ids not found in room.Events are ignored.
            var room = _roomRepository.Get(domainEvent.RoomId);
            // The newest of this update's room events dates the entries; with none, no new entry
            // is made and existing ones keep their date.
            var eventDate = room.Events.Where(e => domainEvent.RoomEvents.Any(re => re.Id == e.Id))
                .Select(e => (System.DateTime?)e.CreationDate).Max();

            // ToList copies the members before the loop, so the loop walks a snapshot of the
            // collection.
            foreach (var user in room.Members.ToList())
            {
                // Members failing CanReceiveAnnotation get no entry from this update.
                if (user.CanReceiveAnnotation())
                {
                    _lastConversationAddingService.AddOrUpdateForNVision(room, user, eventDate, false);
                }
            }
            
            // One commit covers every member's entry, and the event is queued only after it.
            _unitOfWork.SaveChanges();
            _chatEventsContext.Enqueue(domainEvent);
        }
    }
}
