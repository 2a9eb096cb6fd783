/*
 * Marks a room message as read by a user. It copies the message id and that message's room id from
 * the event, and stores the given user id and origin.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Chat.DomainEvents
{
    public class RoomMessageRead : IChatDomainEvent
    {
        public RoomMessageRead() { }

        public RoomMessageRead(MessageEvent messageEvent, Int32 userId, Helpdesk.DomainModel.Origin origin)
        {
            MessageId = messageEvent.Id;
            // The room id comes from the message event itself, so a message event without a room
            // throws NullReferenceException here.
            RoomId = messageEvent.Room.Id;
            UserId = userId;
            Origin = origin;
        }

        public Guid MessageId { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public Guid RoomId { get; private set; }

        /// <summary>
        /// UserId alone has a public setter and can be reassigned after construction.
        /// </summary>
        public Int32 UserId { get; set; }
    }
}
