/*
 * Holds one legacy attachment: its bytes, content type, size and name, plus the ticket, activity
 * log entry and user it came from.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public class HdAttachment
    {
        public DateTime Added { get; set; }

        public string ContentType { get; set; }

        public byte[] File { get; set; }

        /// <summary>
        /// Must hold a GUID string. The attachment service parses it with Guid.Parse and uses it as
        /// both the file id and the mapping key.
        /// </summary>
        public string FileName { get; set; }

        public int HdAttachmentId { get; set; }

        public string HdAttachmentName { get; set; }

        public HdAttachmentStatusEnum HdAttachmentType { get; set; }

        public int HdTicketActivityLogId { get; set; }

        public int HdTicketId { get; set; }

        public int HdUserId { get; set; }

        public long Size { get; set; }
    }
}
