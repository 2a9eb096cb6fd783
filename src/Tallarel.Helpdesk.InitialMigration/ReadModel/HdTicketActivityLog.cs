/*
 * Holds one entry of a legacy ticket's activity history: its type, time, acting user id, message
 * text and message id.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public class HdTicketActivityLog
    {
        public HdTicketActivityLogTypeEnum ActivityLogType { get; set; }

        public DateTime DateTime { get; set; }

        public int HdTicketActivityLogId { get; set; }

        public int HdTicketId { get; set; }

        public int HdUserId { get; set; }

        public string Message { get; set; }

        public string MessageId { get; set; }
    }
}
