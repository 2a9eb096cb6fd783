using Tallarel.Helpdesk.InitialMigration.ReadModel;

namespace Tallarel.Helpdesk.InitialMigration.JsonParse.TicketActivityLog
{
    // Mandatory fields of a ticket's activity log of type StatusChange.

    public class TicketStatusChange
    {
        public string                Description      { get; set; }
        public int                   MergeToHdTicketId { get; set; }
        public HdTicketStatusEnum    NewStatus        { get; set; }
        public HdTicketStatusEnum    OldStatus        { get; set; }
    }
}
