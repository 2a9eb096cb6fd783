/*
 * Widens ticket events with the old and new label of a category change, stored as four nullable
 * string columns; Down drops them in reverse order.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ExtendedTicketEventCategoryChanged : DbMigration
    {
        public override void Up()
        {
            // Label ids are kept as plain strings with no foreign key to helpdesk.Labels, so these
            // values are not checked against that table.
            AddColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_NewLabelId", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_NewLabelName", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_OldLabelId", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_OldLabelName", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_OldLabelName");
            DropColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_OldLabelId");
            DropColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_NewLabelName");
            DropColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_NewLabelId");
        }
    }
}
