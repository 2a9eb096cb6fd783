/*
 * Replaces helpdesk.MessageStamps with helpdesk.EmailStamps, which links each stamp to one ticket
 * event and optionally to sender and recipient users. Up removes the foreign keys and indexes of
 * MessageStamps before dropping that table. Down runs the steps in reverse, recreating
 * MessageStamps first so its indexes and keys can be added after EmailStamps is gone. No rows are
 * copied in either direction.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEmail : DbMigration
    {
        public override void Up()
        {
            // The constraints and indexes that reference TicketEvents and Tickets are removed
            // first so that the table can be dropped at the end of Up.
            DropForeignKey("helpdesk.MessageStamps", "Comment_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.MessageStamps", "Ticket_Id", "helpdesk.Tickets");
            DropIndex("helpdesk.MessageStamps", new[] { "Comment_Id" });
            DropIndex("helpdesk.MessageStamps", new[] { "Ticket_Id" });
            // TicketEvent_Id is required while From_Id and To_Id are nullable, so a stamp may lack
            // either user; Id defaults to the empty Guid.
            CreateTable(
                "helpdesk.EmailStamps",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        MessageId = c.String(),
                        Sent = c.DateTime(nullable: false),
                        Type = c.String(nullable: false, maxLength: 128, defaultValue: string.Empty),
                        TicketEvent_Id = c.Guid(nullable: false),
                        From_Id = c.Int(),
                        To_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.TicketEvents", t => t.TicketEvent_Id)
                .ForeignKey("helpdesk.Users", t => t.From_Id)
                .ForeignKey("helpdesk.Users", t => t.To_Id)
                .Index(t => t.TicketEvent_Id)
                .Index(t => t.From_Id)
                .Index(t => t.To_Id);
            
            DropTable("helpdesk.MessageStamps");
        }
        
        public override void Down()
        {
            CreateTable(
                "helpdesk.MessageStamps",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        Type = c.String(nullable: false, maxLength: 128),
                        Comment_Id = c.Guid(),
                        Ticket_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id);
            
            // EmailStamps loses its own keys and indexes before its table is dropped;
            // MessageStamps gets its keys and indexes back only after its table exists.
            DropForeignKey("helpdesk.EmailStamps", "To_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.EmailStamps", "From_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.EmailStamps", "TicketEvent_Id", "helpdesk.TicketEvents");
            DropIndex("helpdesk.EmailStamps", new[] { "To_Id" });
            DropIndex("helpdesk.EmailStamps", new[] { "From_Id" });
            DropIndex("helpdesk.EmailStamps", new[] { "TicketEvent_Id" });
            DropTable("helpdesk.EmailStamps");
            CreateIndex("helpdesk.MessageStamps", "Ticket_Id");
            CreateIndex("helpdesk.MessageStamps", "Comment_Id");
            AddForeignKey("helpdesk.MessageStamps", "Ticket_Id", "helpdesk.Tickets", "Id");
            AddForeignKey("helpdesk.MessageStamps", "Comment_Id", "helpdesk.TicketEvents", "Id");
        }
    }
}
