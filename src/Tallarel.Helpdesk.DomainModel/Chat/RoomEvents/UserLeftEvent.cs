/*
 * Room event recording the user who left the room.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Chat.RoomEvents
{
    public class UserLeftEvent : RoomEvent
    {
        public UserLeftEvent(Room room, User userLeft)
            : base(room)
        {
            UserLeft = userLeft;
        }

        protected UserLeftEvent()
        {
        }

        public virtual User UserLeft { get; protected set; }
    }
}
