/*
 * Forwards each RoomMemberRemoved domain event to SignalR as a RoomMemberRemovedEvent. It is built
 * from the removed user's id, the room id and the origin.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.RoomMembers;

namespace Tallarel.Helpdesk.Handlers.RoomMembers
{
    /// <summary>
    /// Tells the removed user's browsers that they left the room.
    /// </summary>
    public class NotifyViaSignalROnRoomMemberRemoved : IHandle<RoomMemberRemoved>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnRoomMemberRemoved(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(RoomMemberRemoved domainEvent)
        {
            // Same argument order as the member-added handler: user, room, then origin.
            _context.TrigerEvent(new RoomMemberRemovedEvent(domainEvent.UserId, domainEvent.RoomId, domainEvent.Origin));
        }
    }
}
