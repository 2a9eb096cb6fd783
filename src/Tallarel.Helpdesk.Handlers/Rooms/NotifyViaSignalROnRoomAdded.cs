/*
 * Handles RoomAdded by loading the room and pushing one RoomAddedEvent per member through SignalR,
 * each carrying that member's id with the room id, title and event origin.
 */
using System.Linq;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Rooms;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Helpdesk.DomainModel.Chat;

namespace Tallarel.Helpdesk.Handlers.Rooms
{
    public class NotifyViaSignalROnRoomAdded : IHandle<RoomAdded>
    {
        private readonly ISignalRContext _context;
        private readonly IRoomRepository _roomRepository;

        public NotifyViaSignalROnRoomAdded(ISignalRContext context, IRoomRepository roomRepository)
        {
            _context = context;
            _roomRepository = roomRepository;
        }

        public void Handle(RoomAdded domainEvent)
        {
            // The title comes from the domain event, not the loaded room, and a room with no
            // members sends nothing.
            var userIds = _roomRepository.Get(domainEvent.RoomId).Members.Select(x => x.Id);

            foreach (var userId in userIds)
            {
                var notification = new RoomAddedEvent(domainEvent.Origin, domainEvent.RoomId, userId, domainEvent.Title);
                _context.TrigerEvent(notification);
            }
        }
    }
}
