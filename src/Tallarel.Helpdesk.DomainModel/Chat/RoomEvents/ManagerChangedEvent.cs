/*
 * Room event recording the user who became the room's new manager.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Chat.RoomEvents
{
    public class ManagerChangedEvent : RoomEvent
    {
        public ManagerChangedEvent(Room room, User newManager)
            : base(room)
        {
            NewManager = newManager;
        }

        protected ManagerChangedEvent()
        {
        }

        public virtual User NewManager { get; protected set; }
    }
}
