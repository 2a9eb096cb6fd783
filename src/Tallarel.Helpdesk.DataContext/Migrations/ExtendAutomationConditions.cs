/*
 * Adds StatusCondition_Operator and StatusCondition_Argument as non-nullable integer columns to
 * AutomationConditions; downgrade drops them, argument first.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ExtendAutomationConditions : DbMigration
    {
        public override void Up()
        {
            // A later step fills these columns with operator 1 and argument 4 for copied
            // last-update conditions.
            AddColumn("helpdesk.AutomationConditions", "StatusCondition_Operator", c => c.Int(nullable: false));
            AddColumn("helpdesk.AutomationConditions", "StatusCondition_Argument", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.AutomationConditions", "StatusCondition_Argument");
            DropColumn("helpdesk.AutomationConditions", "StatusCondition_Operator");
        }
    }
}
