/*
 * Room message event with text, a read flag, a User and a required attachment list. The
 * constructor fixes Type to MessageEvent, the name the RoomEvent converter maps to this class.
 */
using Tallarel.Helpdesk.RestModels.Resources.Files;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents
{
    public class MessageEvent : RoomEvent
    {
        public MessageEvent() : base(RoomEventType.MessageEvent)
        {

        }

        [Required]
        public string Content { get; set; }

        [Required]
        public bool IsRead { get; set; }

        [Required]
        public User User { get; set; }

		[Required]
		public List<File> Attachments { get; set; }
	}
}
