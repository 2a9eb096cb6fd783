/*
 * Chat message posted to a room, with content, optional attachments and a list of members who have
 * not yet read it.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Chat.RoomEvents
{
    public class MessageEvent : RoomEvent
    {
        public MessageEvent(Room room, User sender, string content, ICollection<File> attachments)
            : base(room)
        {
            // Numbers the attachments 0, 1, 2… in enumeration order by writing Order on each File
            // object it is passed.
            if (attachments != null)
            {
                short order = 0;
                foreach (File attachment in attachments)
                {
                    attachment.Order = order++;
                }
            }

            Content = content;
            Attachments = attachments;
            HasAttachments = attachments != null && attachments.Count > 0;
            Sender = sender;
            // Every room member except the sender starts as unread. This reads Room, set by the
            // base constructor, so Room.Members must be non-null.
            NotReadByUser = new List<User>(Room.Members.Except(new[] { Sender }).ToArray());
        }

        protected MessageEvent()
        {
        }

        public string Content { get; protected set; }

        public virtual ICollection<User> NotReadByUser { get; set; }

        public virtual ICollection<File> Attachments { get; internal set; }
        public bool? HasAttachments { get; internal set; }
    }
}
