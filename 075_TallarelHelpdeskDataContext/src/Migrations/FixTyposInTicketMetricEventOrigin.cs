namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FixTyposInTicketMetricEventOrigin : DbMigration
    {
        public override void Up()
        {
            // Only the columns are renamed. Their indexes keep the names IX_NewRequestor_Id and
            // IX_OldRequestor_Id.
            RenameColumn("helpdesk.TicketMetricEventOrigins", "NewRequestor_Id", "NewRequester_Id");
            RenameColumn("helpdesk.TicketMetricEventOrigins", "OldRequestor_Id", "OldRequester_Id");
        }
        
        public override void Down()
        {
            // Down renames only the indexes. The columns keep the Requester spelling.
            RenameIndex(table: "helpdesk.TicketMetricEventOrigins", name: "IX_OldRequester_Id", newName: "IX_OldRequestor_Id");
            RenameIndex(table: "helpdesk.TicketMetricEventOrigins", name: "IX_NewRequester_Id", newName: "IX_NewRequestor_Id");
        }
    }
}
