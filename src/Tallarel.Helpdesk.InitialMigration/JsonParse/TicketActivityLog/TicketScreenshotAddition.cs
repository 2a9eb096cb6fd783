using System;

namespace Tallarel.Helpdesk.InitialMigration.JsonParse.TicketActivityLog
{
    // Mandatory fields of a ticket's activity log of type TicketScreenshotAddition

    public class TicketScreenshotAddition
    {
        public string   Comment    { get; set; }
        public string   Name       { get; set; }
        public Guid     Screenshot { get; set; }
        public int      Size       { get; set; }
        public Guid     Thumbnail  { get; set; }
    }
}
