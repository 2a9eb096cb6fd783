/*
 * Adds a nullable Metric_Id and a second ticket reference, Ticket_Id1, to EmailStamps, each
 * indexed and backed by a foreign key, and moves the cascading delete from Ticket_Id to
 * Ticket_Id1. Down removes both new columns and restores Ticket_Id's cascading key.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    public partial class AddSlaEmailStamps : DbMigration
    {
        public override void Up()
        {
            // The Ticket_Id key is dropped here and re-added below without cascadeDelete, so after
            // Up only Ticket_Id1 deletes stamps along with their ticket.
            DropForeignKey("helpdesk.EmailStamps", "Ticket_Id", "helpdesk.Tickets");
            AddColumn("helpdesk.EmailStamps", "Metric_Id", c => c.Guid());
            AddColumn("helpdesk.EmailStamps", "Ticket_Id1", c => c.Guid());
            CreateIndex("helpdesk.EmailStamps", "Metric_Id");
            CreateIndex("helpdesk.EmailStamps", "Ticket_Id1");
            AddForeignKey("helpdesk.EmailStamps", "Metric_Id", "helpdesk.Metrics", "Id");
            AddForeignKey("helpdesk.EmailStamps", "Ticket_Id", "helpdesk.Tickets", "Id");
            AddForeignKey("helpdesk.EmailStamps", "Ticket_Id1", "helpdesk.Tickets", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.EmailStamps", "Ticket_Id1", "helpdesk.Tickets");
            DropForeignKey("helpdesk.EmailStamps", "Ticket_Id", "helpdesk.Tickets");
            DropForeignKey("helpdesk.EmailStamps", "Metric_Id", "helpdesk.Metrics");
            DropIndex("helpdesk.EmailStamps", new[] { "Ticket_Id1" });
            DropIndex("helpdesk.EmailStamps", new[] { "Metric_Id" });
            DropColumn("helpdesk.EmailStamps", "Ticket_Id1");
            DropColumn("helpdesk.EmailStamps", "Metric_Id");
            // Ticket_Id regains its cascade last, after the key, index and column for Ticket_Id1
            // are gone.
            AddForeignKey("helpdesk.EmailStamps", "Ticket_Id", "helpdesk.Tickets", "Id", cascadeDelete: true);
        }
    }
}
