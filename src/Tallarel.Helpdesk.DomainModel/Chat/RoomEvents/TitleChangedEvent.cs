/*
 * Room event recording the new title given to the room.
 */
namespace Tallarel.Helpdesk.DomainModel.Chat.RoomEvents
{
    public class TitleChangedEvent : RoomEvent
    {
        public TitleChangedEvent(Room room, string title)
            : base(room)
        {
            Title = title;
        }

        protected TitleChangedEvent()
        {
        }

        public string Title { get; protected set; }
    }
}
