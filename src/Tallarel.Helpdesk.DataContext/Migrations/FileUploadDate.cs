/*
 * Adds a required UploadDate column to helpdesk.Files, then runs a one-time cleanup of data left
 * by deleted tickets and deleted articles. The steps in Up run in order. One PostgreSQL statement
 * purges the content of deleted tickets. Three more statements detach covers from deleted articles
 * and delete those articles' image and attachment files. Down removes only the column, so deleted
 * or blanked data is not restored.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FileUploadDate : DbMigration
    {
        public override void Up()
        {
            // Every existing file row gets DateTime.MinValue, since a non-nullable column needs a
            // value for rows already present.
            AddColumn("helpdesk.Files", "UploadDate", c => c.DateTime(nullable: false, defaultValue: DateTime.MinValue));

            // Data-modifying CTEs all see the snapshot taken when the statement starts, so links,
            // events and files are gathered before any delete runs, and each delete or update
            // still executes even though the final SELECT 1 ignores them. Only deleted tickets
            // with a non-empty Subject are picked; update_tickets blanks the Subject, so a ticket
            // cleaned once is skipped on a later run. Files come from the ticket and from its
            // comment events, except any used as an article's Cover_Id or OriginalCover_Id;
            // FileDatas rows are removed by the same Id as their file. suppressTransaction: false
            // keeps this inside the migration transaction.
            Sql(@"
            WITH tickets AS MATERIALIZED (
	            SELECT 	""Id"" AS ticket_id
	            FROM	helpdesk.""Tickets""
	            WHERE	""Deleted"" = true
	            AND		""Subject"" != ''
            )
            ,ticket_links AS MATERIALIZED (
	            SELECT 	tl.""Id"" AS ticket_link_id
	            FROM	helpdesk.""TicketLinks"" tl
	            JOIN	tickets t
	            ON		tl.""Source_Id"" = t.ticket_id
	            WHERE	tl.""Deleted"" = false
	            UNION
	            SELECT 	tl.""Id"" AS ticket_link_id
	            FROM	helpdesk.""TicketLinks"" tl
	            JOIN	tickets t
	            ON		tl.""Target_Id"" = t.ticket_id
	            WHERE	tl.""Deleted"" = false
            )
            ,ticket_events AS MATERIALIZED (
	            SELECT 	te.""Id"" AS ticket_event_id
	            FROM	helpdesk.""TicketEvents"" te
	            JOIN	tickets t
	            ON		te.""Ticket_Id"" = t.ticket_id
	            WHERE	te.""Type"" != 15 -- TicketDeleted
            )
            ,ticket_metric_events AS MATERIALIZED (
	            SELECT 	tme.""Id"" AS ticket_metric_event_id
	            FROM	helpdesk.""TicketMetricEvents"" tme
	            JOIN	tickets t
	            ON		tme.""Ticket_Id"" = t.ticket_id		
            ) 
            ,ticket_approval_path_positions AS MATERIALIZED (
	            SELECT 	distinct a.""TicketId"" AS ticket_id
	            FROM	helpdesk.""TicketApprovalPathPositions"" a
	            JOIN	tickets t
	            ON		a.""TicketId"" = t.ticket_id	
            )
            ,files AS MATERIALIZED (
	            SELECT 	f.""Id"" AS file_id
	            FROM	helpdesk.""Files"" f
	            JOIN	tickets t
	            ON		f.""Ticket_Id"" = t.ticket_id
	            WHERE	NOT EXISTS(SELECT 1 FROM helpdesk.""Articles"" WHERE ""Cover_Id"" = f.""Id"")
	            AND		NOT EXISTS(SELECT 1 FROM helpdesk.""Articles"" WHERE ""OriginalCover_Id"" = f.""Id"")
	            UNION
	            SELECT 	f.""Id"" AS file_id
	            FROM	helpdesk.""Files"" f
	            JOIN	ticket_events te
	            ON		f.""TicketCommentAddedEvent_Id"" = te.ticket_event_id
	            WHERE	NOT EXISTS(SELECT 1 FROM helpdesk.""Articles"" WHERE ""Cover_Id"" = f.""Id"")
	            AND		NOT EXISTS(SELECT 1 FROM helpdesk.""Articles"" WHERE ""OriginalCover_Id"" = f.""Id"")
            )
            -- DELETE CASCADE: AutomationActionFiles, Thumbnails, Files
            ,delete_files AS MATERIALIZED ( 
	            DELETE FROM helpdesk.""Files""
	            WHERE	""Id"" IN (SELECT file_id FROM files)
            )
            ,delete_file_datas AS MATERIALIZED ( 
	            DELETE FROM helpdesk.""FileDatas""
	            WHERE	""Id"" IN (SELECT file_id FROM files)
            )
            ,delete_ticket_approval_path_positions AS MATERIALIZED (
	            DELETE FROM helpdesk.""TicketApprovalPathPositions""
	            WHERE	""TicketId"" IN (SELECT ticket_id FROM ticket_approval_path_positions)
            )
            ,delete_ticket_metric_events AS MATERIALIZED (
	            DELETE FROM helpdesk.""TicketMetricEvents""
	            WHERE	""Id"" IN (SELECT ticket_metric_event_id FROM ticket_metric_events)
            )
            -- DELETE CASCADE: TicketCommentAddedEventArticles, Files, EmailStamps, AutomationActionRuns, TicketAutomationActionErrors, TicketMetricEventOrigins
            ,delete_ticket_events AS MATERIALIZED (
	            DELETE FROM helpdesk.""TicketEvents""
	            WHERE	""Id"" IN (SELECT ticket_event_id FROM ticket_events)
            )
            ,update_ticket_links AS MATERIALIZED (
	            UPDATE  helpdesk.""TicketLinks""
	            SET		""Deleted"" = true
	            FROM	ticket_links 
	            WHERE	""Id"" = ticket_link_id
            )
            ,update_tickets AS MATERIALIZED (
	            UPDATE	helpdesk.""Tickets"" 
	            SET		""Subject"" = ''
		            ,	""Description"" = ''
	            FROM	tickets 
	            WHERE	""Id"" = ticket_id
            ) 
            SELECT 1;",
            suppressTransaction: false);

            // This runs after the ticket cleanup, so that statement's cover check still saw these
            // references. Clearing both cover columns on deleted articles means no article points
            // at a file as its cover when the two deletes below remove that article's images and
            // attachments.
            Sql(@"UPDATE helpdesk.""Articles""
SET ""Cover_Id"" = NULL, ""OriginalCover_Id"" = NULL
WHERE ""Deleted"" = True;");

            // Removes files attached as images of deleted articles; the next statement does the
            // same for attachments.
            Sql(@"DELETE FROM helpdesk.""Files""
WHERE ""Article_Image_Id"" IN (SELECT ""Id"" FROM helpdesk.""Articles"" WHERE ""Deleted"" = True);");

            Sql(@"DELETE FROM helpdesk.""Files""
WHERE ""Article_Attachment_Id"" IN (SELECT ""Id"" FROM helpdesk.""Articles"" WHERE ""Deleted"" = True);");
        }
        
        public override void Down()
        {
            // Reverses only the AddColumn; rows removed or blanked by Up stay as they are.
            DropColumn("helpdesk.Files", "UploadDate");
        }
    }
}
