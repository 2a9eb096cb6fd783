/*
 * Text direct message with optional attachments and a read flag, which defaults to unread.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages
{
    public class ConversationMessage : PrivateMessage
    {
        public ConversationMessage(User sender, User receiver, string content, ICollection<File> attachments, bool isRead = false)
            : base(sender, receiver)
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

            Sender = sender;
            Receiver = receiver;
            Content = content;
            IsRead = isRead;
            Attachments = attachments;
            // True only for a non-null, non-empty collection. Null attachments give false, not
            // null.
            HasAttachments = attachments != null && attachments.Count > 0;
        }

        protected ConversationMessage()
        {
        }

        public string Content { get; internal set; }

        public bool IsRead { get; internal set; }

        public override string MessageType => "Message";

        public virtual ICollection<File> Attachments { get; internal set; }
        public bool? HasAttachments { get; internal set; }
    }
}
