/*
 * Reduces a room event to its Id and the short name of its runtime type; the parameterless
 * constructor leaves both unset.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Chat;

namespace Tallarel.Helpdesk.Chat.DomainEvents
{
    public class RoomEventDto
    {
        public RoomEventDto(RoomEvent @event)
        {
            Id = @event.Id;
            Type = @event.GetType().Name;
        }

        public RoomEventDto()
        {
        }

        public Guid Id { get; private set; }
        public string Type { get; private set; }
    }
}
