/*
 * Adds an optional Watcher_Id column to TicketEvents that points at Users, with an index and a
 * non-cascading key. Down removes the key, the index and the column in that order.
 */
using System.Data.Entity.Migrations;
 
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    public partial class TicketEventsAddedWatcherFields : DbMigration
    {
        public override void Up()
        {
            // The column is nullable, so existing events get no watcher and need no default.
            AddColumn("helpdesk.TicketEvents", "Watcher_Id", c => c.Int());
            CreateIndex("helpdesk.TicketEvents", "Watcher_Id");
            AddForeignKey("helpdesk.TicketEvents", "Watcher_Id", "helpdesk.Users", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.TicketEvents", "Watcher_Id", "helpdesk.Users");
            DropIndex("helpdesk.TicketEvents", new[] { "Watcher_Id" });
            DropColumn("helpdesk.TicketEvents", "Watcher_Id");
        }
    }
}
