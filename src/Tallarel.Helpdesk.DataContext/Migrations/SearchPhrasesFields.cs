/*
 * Keeps the existing ticket descriptions and comment contents by renaming those columns to
 * *SearchPhrases, then adds new string columns under the old names.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SearchPhrasesFields : DbMigration
    {
        public override void Up()
        {
            RenameColumn("helpdesk.Tickets", "Description", "DescriptionSearchPhrases");
            RenameColumn("helpdesk.TicketEvents", "TicketCommentAddedEvent_Content", "TicketCommentAddedEvent_ContentSearchPhrases");
            // The new columns are nullable and start null for every existing row; the old text
            // stays only in the renamed columns.
            AddColumn("helpdesk.Tickets", "Description", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketCommentAddedEvent_Content", c => c.String());
        }
        
        public override void Down()
        {
            // The new columns are dropped before the renames so the original names are free again;
            // anything written to them since Up is lost.
            DropColumn("helpdesk.TicketEvents", "TicketCommentAddedEvent_Content");
            DropColumn("helpdesk.Tickets", "Description");
            RenameColumn("helpdesk.TicketEvents", "TicketCommentAddedEvent_ContentSearchPhrases", "TicketCommentAddedEvent_Content");
            RenameColumn("helpdesk.Tickets", "DescriptionSearchPhrases", "Description");
        }
    }
}
