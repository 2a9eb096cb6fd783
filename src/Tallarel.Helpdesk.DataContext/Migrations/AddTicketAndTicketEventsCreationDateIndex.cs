/*
 * Adds a single-column index on CreationDate to both helpdesk.Tickets and helpdesk.TicketEvents;
 * Down drops each by the same column list, so the derived index names match.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddTicketAndTicketEventsCreationDateIndex : DbMigration
    {
        public override void Up()
        {
            CreateIndex("helpdesk.Tickets", "CreationDate");

            CreateIndex("helpdesk.TicketEvents", "CreationDate");
        }

        public override void Down()
        {
            DropIndex("helpdesk.Tickets", new[] { "CreationDate" });

            DropIndex("helpdesk.TicketEvents", new[] { "CreationDate" });
        }
    }
}
