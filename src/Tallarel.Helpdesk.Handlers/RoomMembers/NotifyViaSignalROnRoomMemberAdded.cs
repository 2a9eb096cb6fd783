/*
 * Forwards each RoomMemberAdded domain event to SignalR as a RoomMemberAddedEvent. It is built
 * from the added user's id, the room id and the origin.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.RoomMembers;

namespace Tallarel.Helpdesk.Handlers.RoomMembers
{
    /// <summary>
    /// Tells the added user's browsers that they joined the room.
    /// </summary>
    public class NotifyViaSignalROnRoomMemberAdded : IHandle<RoomMemberAdded>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnRoomMemberAdded(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(RoomMemberAdded domainEvent)
        {
            // Here the origin comes last, unlike the notification events, where it comes first.
            _context.TrigerEvent(new RoomMemberAddedEvent(domainEvent.UserId, domainEvent.RoomId, domainEvent.Origin));
        }
    }
}
