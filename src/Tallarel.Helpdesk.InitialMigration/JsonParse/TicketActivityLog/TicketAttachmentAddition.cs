using System;

namespace Tallarel.Helpdesk.InitialMigration.JsonParse.TicketActivityLog
{
    // Mandatory fields of a ticket's activity log of type TicketAttachmentAddition

    public class TicketAttachmentAddition
    {
        public string ContentType { get; set; }
        public Guid File          { get; set; }
        public string Name        { get; set; }
        public int Size           { get; set; }
    }
}
