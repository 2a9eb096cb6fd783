/*
 * Adds a nullable TicketEvent_Id column to Notifications, indexes it, and makes it a foreign key
 * to TicketEvents.Id. Down undoes the three steps in reverse order.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddNewNotifications : DbMigration
    {
        public override void Up()
        {
            // Nullable, so existing notifications get null and need no matching event.
            AddColumn("helpdesk.Notifications", "TicketEvent_Id", c => c.Guid());
            CreateIndex("helpdesk.Notifications", "TicketEvent_Id");
            AddForeignKey("helpdesk.Notifications", "TicketEvent_Id", "helpdesk.TicketEvents", "Id");
        }
        
        public override void Down()
        {
            // The constraint goes first, mirroring Up in reverse.
            DropForeignKey("helpdesk.Notifications", "TicketEvent_Id", "helpdesk.TicketEvents");
            DropIndex("helpdesk.Notifications", new[] { "TicketEvent_Id" });
            DropColumn("helpdesk.Notifications", "TicketEvent_Id");
        }
    }
}
