/*
 * Room event carrying one required User; its constructor fixes Type to ManagerChangedEvent,
 * matching its discriminator name.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents
{
    public class ManagerChangedEvent : RoomEvent
    {
        public ManagerChangedEvent() : base(RoomEventType.ManagerChangedEvent)
        {

        }

        [Required]
        public User User { get; set; }
    }
}
