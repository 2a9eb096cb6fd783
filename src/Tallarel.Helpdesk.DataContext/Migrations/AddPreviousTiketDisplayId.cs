/*
 * Adds a nullable int column TicketCreatedAsFollowupEvent_PreviousTicketDisplayId to
 * helpdesk.TicketEvents, so existing rows hold null; Down drops it with its data.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddPreviousTiketDisplayId : DbMigration
    {
        public override void Up()
        {
            AddColumn("helpdesk.TicketEvents", "TicketCreatedAsFollowupEvent_PreviousTicketDisplayId", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.TicketEvents", "TicketCreatedAsFollowupEvent_PreviousTicketDisplayId");
        }
    }
}
