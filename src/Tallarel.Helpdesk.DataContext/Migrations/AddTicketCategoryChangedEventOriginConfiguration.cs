/*
 * Switches both category foreign keys on helpdesk.TicketMetricEventOrigins to cascade delete on
 * Up, and back to the default delete rule on Down. Each key is dropped first and then re-added,
 * because its delete rule is set when the constraint is created.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddTicketCategoryChangedEventOriginConfiguration : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "NewCategory_Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "OldCategory_Id", "helpdesk.Categories");
            // With cascade delete, removing a category also removes every origin row that points
            // to it through either column.
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "NewCategory_Id", "helpdesk.Categories", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "OldCategory_Id", "helpdesk.Categories", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "OldCategory_Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "NewCategory_Id", "helpdesk.Categories");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "OldCategory_Id", "helpdesk.Categories", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "NewCategory_Id", "helpdesk.Categories", "Id");
        }
    }
}
