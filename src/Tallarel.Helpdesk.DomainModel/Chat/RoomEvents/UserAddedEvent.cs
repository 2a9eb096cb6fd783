/*
 * Room event recording the user who was added to the room.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Chat.RoomEvents
{
    public class UserAddedEvent : RoomEvent
    {
        public UserAddedEvent(Room room, User userAdded)
            : base(room)
        {
            UserAdded = userAdded;
        }

        protected UserAddedEvent()
        {
        }

        public virtual User UserAdded { get; protected set; }
    }
}
