namespace Tallarel.Helpdesk.InitialMigration.JsonParse.TicketActivityLog
{
    // Mandatory fields of a ticket's activity log of type TicketAttachmentDeletion.

    public class TicketAttachmentDeletion
    {
        public int AttachmentType { get; set; }
        public string Name        { get; set; }
        public int Size           { get; set; }
    }
}
