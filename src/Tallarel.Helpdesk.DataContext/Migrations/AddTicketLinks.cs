/*
 * Replaces the followup columns on helpdesk.TicketEvents with a separate helpdesk.TicketLinks
 * table that ties two tickets and a user. Up builds the table and new event columns, copies
 * existing followup data into link rows and link-change events with raw PostgreSQL, and only then
 * drops the old columns. Down removes the new schema in reverse dependency order.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTicketLinks : DbMigration
    {
        public override void Up()
        {
            // Source_Id, Target_Id and User_Id are non-null foreign keys, so each link must name
            // two existing tickets and an existing user; each gets its own index.
            CreateTable(
                "helpdesk.TicketLinks",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid("00000000-0000-0000-0000-000000000000")),
                        CreationDate = c.DateTime(nullable: false, defaultValue: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified)),
                        Type = c.Int(nullable: false, defaultValue: 0),
                        Description = c.String(),
                        Deleted = c.Boolean(nullable: false, defaultValue: false),
                        Source_Id = c.Guid(nullable: false, defaultValue: new Guid("00000000-0000-0000-0000-000000000000")),
                        Target_Id = c.Guid(nullable: false, defaultValue: new Guid("00000000-0000-0000-0000-000000000000")),
                        User_Id = c.Int(nullable: false, defaultValue: 0),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Tickets", t => t.Source_Id)
                .ForeignKey("helpdesk.Tickets", t => t.Target_Id)
                .ForeignKey("helpdesk.Users", t => t.User_Id)
                .Index(t => t.Source_Id)
                .Index(t => t.Target_Id)
                .Index(t => t.User_Id);
            
            // Both new event columns are nullable because existing events of other kinds have no
            // link.
            AddColumn("helpdesk.TicketEvents", "TicketLinkChangedEvent_LinkType", c => c.Int());
            AddColumn("helpdesk.TicketEvents", "TicketLink_Id", c => c.Guid());
            CreateIndex("helpdesk.TicketEvents", "TicketLink_Id");
            AddForeignKey("helpdesk.TicketEvents", "TicketLink_Id", "helpdesk.TicketLinks", "Id");
            // Turns each type 0 event that carries a previous ticket id into a type 4 link from
            // that previous ticket (source) to the event's ticket (target), keeping the event's
            // date and user. uuid_in over the MD5 of random() supplies a Guid key per row.
            Sql(@"INSERT INTO helpdesk.""TicketLinks"" (""Id"", ""CreationDate"", ""Type"", ""Deleted"", ""Source_Id"", ""Target_Id"", ""User_Id"") SELECT uuid_in((md5((random())::text))::cstring), ""CreationDate"", 4, false, ""TicketCreatedAsFollowupEvent_PreviousTicketId"", ""Ticket_Id"", ""User_Id"" FROM helpdesk.""TicketEvents"" WHERE ""Type"" = 0 and ""TicketCreatedAsFollowupEvent_PreviousTicketId"" IS NOT NULL");
            // Adds one type 16 TicketLinkChanged event for each pair of such a followup event and
            // a link whose source or target is its ticket, so a ticket in two links gets two
            // events. It reads the links inserted just above and writes the columns added earlier.
            Sql(@"INSERT INTO helpdesk.""TicketEvents""(""Id"", ""CreationDate"", ""Type"", ""AffectsLastUpdateDateForEndUser"", ""_originType"", ""TicketLinkChangedEvent_LinkType"", ""Discriminator"", ""Ticket_Id"", ""User_Id"", ""TicketLink_Id"") SELECT uuid_in((md5((random())::text))::cstring), te.""CreationDate"", 16, false, 0, 0, 'TicketLinkChanged', te.""Ticket_Id"", te.""User_Id"", tl.""Id"" FROM helpdesk.""TicketEvents"" as te JOIN helpdesk.""TicketLinks"" as tl ON te.""Ticket_Id"" = tl.""Source_Id"" OR te.""Ticket_Id"" = tl.""Target_Id"" WHERE te.""Type"" = 0 and ""TicketCreatedAsFollowupEvent_PreviousTicketId"" IS NOT NULL");
            // Dropped only after both inserts have read the previous-ticket column.
            DropColumn("helpdesk.TicketEvents", "TicketCreatedAsFollowupEvent_PreviousTicketId");
            DropColumn("helpdesk.TicketEvents", "TicketCreatedAsFollowupEvent_PreviousTicketSubject");
            DropColumn("helpdesk.TicketEvents", "TicketCreatedAsFollowupEvent_PreviousTicketDisplayId");
        }
        
        public override void Down()
        {
            AddColumn("helpdesk.TicketEvents", "TicketCreatedAsFollowupEvent_PreviousTicketDisplayId", c => c.Int());
            AddColumn("helpdesk.TicketEvents", "TicketCreatedAsFollowupEvent_PreviousTicketSubject", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketCreatedAsFollowupEvent_PreviousTicketId", c => c.Guid());
            // Foreign keys go first, including the one from TicketEvents into TicketLinks, so the
            // indexes, columns and table can then be dropped.
            DropForeignKey("helpdesk.TicketEvents", "TicketLink_Id", "helpdesk.TicketLinks");
            DropForeignKey("helpdesk.TicketLinks", "User_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.TicketLinks", "Target_Id", "helpdesk.Tickets");
            DropForeignKey("helpdesk.TicketLinks", "Source_Id", "helpdesk.Tickets");
            DropIndex("helpdesk.TicketLinks", new[] { "User_Id" });
            DropIndex("helpdesk.TicketLinks", new[] { "Target_Id" });
            DropIndex("helpdesk.TicketLinks", new[] { "Source_Id" });
            DropIndex("helpdesk.TicketEvents", new[] { "TicketLink_Id" });
            DropColumn("helpdesk.TicketEvents", "TicketLink_Id");
            DropColumn("helpdesk.TicketEvents", "TicketLinkChangedEvent_LinkType");
            DropTable("helpdesk.TicketLinks");
        }
    }
}
