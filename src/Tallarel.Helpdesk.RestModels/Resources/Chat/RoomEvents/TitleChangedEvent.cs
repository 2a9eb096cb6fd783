/*
 * Room event reporting a required NewTitle string; its constructor fixes Type to
 * TitleChangedEvent.
 */
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents
{
    public class TitleChangedEvent : RoomEvent
    {
        public TitleChangedEvent() : base(RoomEventType.TitleChangedEvent)
        {

        }

        [Required]
        public string NewTitle { get; set; }
    }
}
