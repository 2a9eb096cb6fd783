/*
 * Room event carrying one required User; its constructor fixes Type to UserAddedEvent, the name
 * the RoomEvent converter maps here.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents
{
    public class UserAddedEvent : RoomEvent
    {
        public UserAddedEvent() : base(RoomEventType.UserAddedEvent)
        {

        }

        [Required]
        public User User { get; set; }
    }
}
