namespace Tallarel.Helpdesk.InitialMigration.JsonParse.TicketActivityLog
{
    // Mandatory fields of a ticket's activity log of type TicketResponsibleUserChange.

    public class TicketResponsibleUserChange
    {
        public int NewResponsibleHdUserId         { get; set; }
        public string NewResponsibleRealName      { get; set; }
        public int OldResponsibleHdUserId         { get; set; }
        public string OldResponsibleRealName      { get; set; }
    }
}
