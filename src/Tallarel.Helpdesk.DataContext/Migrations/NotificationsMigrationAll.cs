/*
 * Moves e-mail stamps from per-event and legacy absence links to direct ticket and absence
 * columns, and adds a single Notifications table for every notification kind. Up changes the
 * schema in a set order: it drops the old constraints, creates the new table and columns, copies
 * the existing link data into them with raw SQL, and only then drops the old Absence_Id column.
 * Down runs the same steps in reverse. It copies AbsenceId back first and restores the cascading
 * foreign keys last. The SQL uses quoted identifiers in the helpdesk schema, so column names must
 * match their exact case.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class NotificationsMigrationAll : DbMigration
    {
        /// <summary>
        /// Applies the schema change. The EmailStamps steps rely on order: the new columns must
        /// exist before the SQL fills them, and Absence_Id is read by the second SQL statement, so
        /// it is dropped only at the very end.
        /// </summary>
        public override void Up()
        {
            // Both constraints are removed here because they are replaced later in this method.
            // TicketEvent_Id gets a plain foreign key again, and Absence_Id gets no replacement
            // because its column is dropped.
            DropForeignKey("helpdesk.EmailStamps", "Absence_Id", "helpdesk.Absences");
            DropForeignKey("helpdesk.EmailStamps", "TicketEvent_Id", "helpdesk.TicketEvents");
            // The index on Absence_Id has to go before the column itself is dropped at the end of
            // Up.
            DropIndex("helpdesk.EmailStamps", new[] { "Absence_Id" });
            // All notification kinds share this one table. Discriminator (required, up to 128
            // characters) tells the rows apart, and columns used by only some kinds are nullable.
            // Only the recipient foreign key cascades, so deleting a user removes the
            // notifications they received. The other user links block the delete while rows still
            // point at that user. The two composite indexes both start with RecipientId, so one
            // recipient's notifications can be found by date or by read state.
            CreateTable(
                "helpdesk.Notifications",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        CreationDate = c.DateTime(nullable: false, defaultValue: DateTime.MinValue),
                        IsRead = c.Boolean(nullable: false, defaultValue: false),
                        Action = c.Int(nullable: false, defaultValue: 0),
                        Object = c.Int(nullable: false, defaultValue: 0),
                        RecipientId = c.Int(nullable: false, defaultValue: 0),
                        AbsenceStartDate = c.DateTime(),
                        AbsenceEndDate = c.DateTime(),
                        DueDate = c.DateTime(),
                        AutomationName = c.String(),
                        ActionName = c.String(),
                        AssigneeId = c.Int(),
                        OldValue = c.String(),
                        NewValue = c.String(),
                        OldAssigneeId = c.Int(),
                        NewAssigneeId = c.Int(),
                        OldRequesterId = c.Int(),
                        NewRequesterId = c.Int(),
                        Discriminator = c.String(nullable: false, maxLength: 128, defaultValue: ""),
                        AbsentUser_Id = c.Int(),
                        OriginUser_Id = c.Int(),
                        AutomationActionRun_Id = c.Guid(),
                        DisabledOrNotActivatedUser_Id = c.Int(),
                        CommentAuthor_Id = c.Int(),
                        Assignee_Id = c.Int(),
                        Creator_Id = c.Int(),
                        Requester_Id = c.Int(),
                        OriginUser_Id1 = c.Int(),
                        NewAssignee_Id = c.Int(),
                        OldAssignee_Id = c.Int(),
                        NewRequester_Id = c.Int(),
                        OldRequester_Id = c.Int(),
                        AutomationRun_Id = c.Guid(),
                        OriginUser_Id2 = c.Int(),
                        WatchedTicket_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Users", t => t.RecipientId, cascadeDelete: true)
                .ForeignKey("helpdesk.Users", t => t.AbsentUser_Id)
                .ForeignKey("helpdesk.Users", t => t.OriginUser_Id)
                .ForeignKey("helpdesk.AutomationActionRuns", t => t.AutomationActionRun_Id)
                .ForeignKey("helpdesk.Users", t => t.DisabledOrNotActivatedUser_Id)
                .ForeignKey("helpdesk.Users", t => t.CommentAuthor_Id)
                .ForeignKey("helpdesk.Users", t => t.Assignee_Id)
                .ForeignKey("helpdesk.Users", t => t.Creator_Id)
                .ForeignKey("helpdesk.Users", t => t.Requester_Id)
                .ForeignKey("helpdesk.Users", t => t.OriginUser_Id1)
                .ForeignKey("helpdesk.Users", t => t.NewAssignee_Id)
                .ForeignKey("helpdesk.Users", t => t.OldAssignee_Id)
                .ForeignKey("helpdesk.Users", t => t.NewRequester_Id)
                .ForeignKey("helpdesk.Users", t => t.OldRequester_Id)
                .ForeignKey("helpdesk.AutomationRuns", t => t.AutomationRun_Id)
                .ForeignKey("helpdesk.Users", t => t.OriginUser_Id2)
                .ForeignKey("helpdesk.Tickets", t => t.WatchedTicket_Id)
                .Index(t => new { t.RecipientId, t.CreationDate })
                .Index(t => new { t.RecipientId, t.IsRead })
                .Index(t => t.AbsentUser_Id)
                .Index(t => t.OriginUser_Id)
                .Index(t => t.AutomationActionRun_Id)
                .Index(t => t.DisabledOrNotActivatedUser_Id)
                .Index(t => t.CommentAuthor_Id)
                .Index(t => t.Assignee_Id)
                .Index(t => t.Creator_Id)
                .Index(t => t.Requester_Id)
                .Index(t => t.OriginUser_Id1)
                .Index(t => t.NewAssignee_Id)
                .Index(t => t.OldAssignee_Id)
                .Index(t => t.NewRequester_Id)
                .Index(t => t.OldRequester_Id)
                .Index(t => t.AutomationRun_Id)
                .Index(t => t.OriginUser_Id2)
                .Index(t => t.WatchedTicket_Id);
            
            // Both columns are nullable because only some discriminator kinds fill them. Rows of
            // any other kind keep NULL.
            AddColumn("helpdesk.EmailStamps", "AbsenceId", c => c.Guid());
            AddColumn("helpdesk.EmailStamps", "Ticket_Id", c => c.Guid());
            // Sets Ticket_Id on ticket stamps through their event. Example: a 'TicketEmailStamp'
            // row whose TicketEvent_Id is E, where event E has Ticket_Id T, gets Ticket_Id T. If
            // the stamp has no matching event, the inner join leaves it out, the subquery yields
            // NULL, and Ticket_Id stays NULL. Rows with any other discriminator are not touched.
            Sql(@"
                WITH email_stamp_tickets AS (
                  SELECT es.""Id"", te.""Ticket_Id""
                  FROM helpdesk.""EmailStamps"" es
                  INNER JOIN helpdesk.""TicketEvents"" te ON te.""Id"" = es.""TicketEvent_Id""
                  WHERE es.""Discriminator"" = 'TicketEmailStamp'
                )
                UPDATE helpdesk.""EmailStamps"" es SET
                  ""Ticket_Id"" = (SELECT ""Ticket_Id"" FROM email_stamp_tickets WHERE email_stamp_tickets.""Id"" = es.""Id"")
                WHERE es.""Discriminator"" = 'TicketEmailStamp'
            ");
            // Copies the absence link into the new column before Absence_Id is dropped at the end
            // of Up. Without this copy the absence links would be lost.
            Sql(@"
                UPDATE helpdesk.""EmailStamps"" 
                SET ""AbsenceId"" = ""Absence_Id""
                WHERE ""Discriminator"" = 'AbsenceEmailStamp';
            ");
            // The MessageId index is added here, and Down removes it again.
            CreateIndex("helpdesk.EmailStamps", "MessageId");
            // AbsenceId is indexed but gets no foreign key in this migration, so deleting an
            // absence no longer cascades to its stamps.
            CreateIndex("helpdesk.EmailStamps", "AbsenceId");
            CreateIndex("helpdesk.EmailStamps", "Ticket_Id");
            // Deleting a ticket now removes its e-mail stamps directly through Ticket_Id.
            AddForeignKey("helpdesk.EmailStamps", "Ticket_Id", "helpdesk.Tickets", "Id", cascadeDelete: true);
            // This is recreated without cascadeDelete. Deleting a ticket event that stamps still
            // reference is now blocked instead of removing those stamps.
            AddForeignKey("helpdesk.EmailStamps", "TicketEvent_Id", "helpdesk.TicketEvents", "Id");
            // This comes last because the second SQL statement above still reads this column.
            DropColumn("helpdesk.EmailStamps", "Absence_Id");
        }
        
        /// <summary>
        /// Undoes Up. The absence data is restored, but every notification row and every Ticket_Id
        /// value is discarded.
        /// </summary>
        public override void Down()
        {
            // The column is restored and filled first, while AbsenceId still exists to copy from.
            AddColumn("helpdesk.EmailStamps", "Absence_Id", c => c.Guid());
            Sql(@"
                UPDATE helpdesk.""EmailStamps"" 
                SET ""Absence_Id"" = ""AbsenceId""
                WHERE ""Discriminator"" = 'AbsenceEmailStamp';
            ");
            // This is dropped here so that it can be recreated with cascade at the end of this
            // method, which restores the earlier delete behavior.
            DropForeignKey("helpdesk.EmailStamps", "TicketEvent_Id", "helpdesk.TicketEvents");
            // Every foreign key and index created in Up is dropped before the columns and the
            // table they depend on.
            DropForeignKey("helpdesk.Notifications", "WatchedTicket_Id", "helpdesk.Tickets");
            DropForeignKey("helpdesk.Notifications", "OriginUser_Id2", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "AutomationRun_Id", "helpdesk.AutomationRuns");
            DropForeignKey("helpdesk.Notifications", "OldRequester_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "NewRequester_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "OldAssignee_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "NewAssignee_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "OriginUser_Id1", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "Requester_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "Creator_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "Assignee_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "CommentAuthor_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "DisabledOrNotActivatedUser_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "AutomationActionRun_Id", "helpdesk.AutomationActionRuns");
            DropForeignKey("helpdesk.Notifications", "OriginUser_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "AbsentUser_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Notifications", "RecipientId", "helpdesk.Users");
            // The ticket link is dropped without a copy back, because Ticket_Id can be derived
            // again from TicketEvent_Id.
            DropForeignKey("helpdesk.EmailStamps", "Ticket_Id", "helpdesk.Tickets");
            DropIndex("helpdesk.Notifications", new[] { "WatchedTicket_Id" });
            DropIndex("helpdesk.Notifications", new[] { "OriginUser_Id2" });
            DropIndex("helpdesk.Notifications", new[] { "AutomationRun_Id" });
            DropIndex("helpdesk.Notifications", new[] { "OldRequester_Id" });
            DropIndex("helpdesk.Notifications", new[] { "NewRequester_Id" });
            DropIndex("helpdesk.Notifications", new[] { "OldAssignee_Id" });
            DropIndex("helpdesk.Notifications", new[] { "NewAssignee_Id" });
            DropIndex("helpdesk.Notifications", new[] { "OriginUser_Id1" });
            DropIndex("helpdesk.Notifications", new[] { "Requester_Id" });
            DropIndex("helpdesk.Notifications", new[] { "Creator_Id" });
            DropIndex("helpdesk.Notifications", new[] { "Assignee_Id" });
            DropIndex("helpdesk.Notifications", new[] { "CommentAuthor_Id" });
            DropIndex("helpdesk.Notifications", new[] { "DisabledOrNotActivatedUser_Id" });
            DropIndex("helpdesk.Notifications", new[] { "AutomationActionRun_Id" });
            DropIndex("helpdesk.Notifications", new[] { "OriginUser_Id" });
            DropIndex("helpdesk.Notifications", new[] { "AbsentUser_Id" });
            DropIndex("helpdesk.Notifications", new[] { "RecipientId", "IsRead" });
            DropIndex("helpdesk.Notifications", new[] { "RecipientId", "CreationDate" });
            DropIndex("helpdesk.EmailStamps", new[] { "Ticket_Id" });
            DropIndex("helpdesk.EmailStamps", new[] { "AbsenceId" });
            DropIndex("helpdesk.EmailStamps", new[] { "MessageId" });
            // After this drop, only the restored Absence_Id column holds the absence links.
            DropColumn("helpdesk.EmailStamps", "Ticket_Id");
            DropColumn("helpdesk.EmailStamps", "AbsenceId");
            // Dropping the table deletes every notification row. Up recreates the table empty.
            DropTable("helpdesk.Notifications");
            // The index is rebuilt only after Absence_Id has been filled by the copy above.
            CreateIndex("helpdesk.EmailStamps", "Absence_Id");
            // This is the cascading form that Up replaced, so deleting a ticket event removes its
            // stamps again.
            AddForeignKey("helpdesk.EmailStamps", "TicketEvent_Id", "helpdesk.TicketEvents", "Id", cascadeDelete: true);
            // This restores the absence link that Up dropped, with cascade, so deleting an absence
            // removes its stamps.
            AddForeignKey("helpdesk.EmailStamps", "Absence_Id", "helpdesk.Absences", "Id", cascadeDelete: true);
        }
    }
}
