/*
 * Renames two columns of the ticket metric event origin table from the Requestor spelling to
 * Requester. Down undoes both renames in the opposite order.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FixTyposInTicketMetricEventOrigin : DbMigration
    {
        public override void Up()
        {
            // A rename keeps the column's data, so existing origins keep the requester ids they
            // held.
            RenameColumn("helpdesk.TicketMetricEventOrigins", "NewRequestor_Id", "NewRequester_Id");
            RenameColumn("helpdesk.TicketMetricEventOrigins", "OldRequestor_Id", "OldRequester_Id");
        }
        
        public override void Down()
        {
            // Down renames the columns back to the Requestor spelling. The indexes keep their names.
            RenameColumn("helpdesk.TicketMetricEventOrigins", "OldRequester_Id", "OldRequestor_Id");
            RenameColumn("helpdesk.TicketMetricEventOrigins", "NewRequester_Id", "NewRequestor_Id");
        }
    }
}
