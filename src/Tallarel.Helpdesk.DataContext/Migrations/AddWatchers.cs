/*
 * Creates the ticket-watchers link table and a nullable Users column that points at Actions, each
 * with its own index and foreign key. Down removes the foreign keys first, then the indexes, then
 * the column and the table, because a constraint must be dropped before the objects it depends on.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddWatchers : DbMigration
    {
        public override void Up()
        {
            // The composite key on Ticket_Id and User_Id lets a user watch a given ticket at most
            // once, and neither column accepts NULL.
            CreateTable(
                "helpdesk.TicketWatchers",
                c => new
                    {
                        Ticket_Id = c.Guid(nullable: false, defaultValue: System.Guid.Empty),
                        User_Id = c.Int(nullable: false, defaultValue: 0),
                    })
                .PrimaryKey(t => new { t.Ticket_Id, t.User_Id })
                .ForeignKey("helpdesk.Tickets", t => t.Ticket_Id)
                .ForeignKey("helpdesk.Users", t => t.User_Id)
                .Index(t => t.Ticket_Id)
                .Index(t => t.User_Id);
            
            // Through this column, each user row can reference at most one add-watcher action.
            AddColumn("helpdesk.Users", "AddTicketWatcherAction_Id", c => c.Guid());
            CreateIndex("helpdesk.Users", "AddTicketWatcherAction_Id");
            AddForeignKey("helpdesk.Users", "AddTicketWatcherAction_Id", "helpdesk.Actions", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.TicketWatchers", "User_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.TicketWatchers", "Ticket_Id", "helpdesk.Tickets");
            DropForeignKey("helpdesk.Users", "AddTicketWatcherAction_Id", "helpdesk.Actions");
            DropIndex("helpdesk.TicketWatchers", new[] { "User_Id" });
            DropIndex("helpdesk.TicketWatchers", new[] { "Ticket_Id" });
            DropIndex("helpdesk.Users", new[] { "AddTicketWatcherAction_Id" });
            DropColumn("helpdesk.Users", "AddTicketWatcherAction_Id");
            DropTable("helpdesk.TicketWatchers");
        }
    }
}
