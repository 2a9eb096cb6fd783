/*
 * Adds two non-nullable integer columns for a ticket-source condition to AutomationConditions on
 * upgrade; downgrade drops them, argument first.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddTicketSourceConditionOnUpdate : DbMigration
    {
        public override void Up()
        {
            // The table also holds rows of other condition types, such as status and last-update
            // conditions, and being non-nullable, each of those rows must carry a value here too.
            AddColumn("helpdesk.AutomationConditions", "TicketSourceChangedCondition_Operator", c => c.Int(nullable: false));
            AddColumn("helpdesk.AutomationConditions", "TicketSourceChangedCondition_Argument", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.AutomationConditions", "TicketSourceChangedCondition_Argument");
            DropColumn("helpdesk.AutomationConditions", "TicketSourceChangedCondition_Operator");
        }
    }
}
