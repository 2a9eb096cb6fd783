/*
 * Chat domain event saying a user is typing, with an optional room id and an optional receiver id,
 * plus the origin snapshot.
 */
using System;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Chat;

namespace Tallarel.Helpdesk.Chat.DomainEvents
{
    public class UserIsTyping : IChatDomainEvent
    {
        public UserIsTyping(Guid? roomId, int? receiverId, OriginSnapshot origin)
        {
            RoomId = roomId;
            ReceiverId = receiverId;
            // Stamped in UTC when the event object is built, not when it is later handled.
            CreationDateTime = DateTime.UtcNow;
            Origin = origin;
        }

        public DateTime CreationDateTime { get; }
        public OriginSnapshot Origin { get; }
        public int? ReceiverId { get; }
        public Guid? RoomId { get; }
    }
}
