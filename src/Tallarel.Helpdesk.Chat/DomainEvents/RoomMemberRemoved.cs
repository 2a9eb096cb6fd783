/*
 * Records that a user left a room, keeping only the user id, the room id and the origin. It has
 * the same fields as RoomMemberAdded, so handlers tell the two apart by the event type alone.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Chat.DomainEvents
{
    public class RoomMemberRemoved : IChatDomainEvent
    {
        public RoomMemberRemoved() { }
        /// <summary>
        /// No guard here, so a null user or room fails with NullReferenceException on Id.
        /// </summary>
        public RoomMemberRemoved(User user, Room room, OriginSnapshot origin)
        {
            UserId = user.Id;
            RoomId = room.Id;
            Origin = origin;
        }

        public OriginSnapshot Origin { get; private set; }

        public Guid RoomId { get; private set; }

        public Int32 UserId { get; private set; }
    }
}
