/*
 * Adds an index named IX_TYPE on the Type column of helpdesk.TicketEvents; Down removes it by that
 * name.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTicketEventTypeIndex : DbMigration
    {
        public override void Up()
        {
            CreateIndex("helpdesk.TicketEvents", "Type", name: "IX_TYPE");
        }

        public override void Down()
        {
            // The name must match the one given in Up.
            DropIndex("helpdesk.TicketEvents", "IX_TYPE");
        }
    }
}
