/*
 * Soft-deletes every automation that has no action still marked not deleted; downgrade is empty,
 * so the flags stay set.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DeletedAutomationsWithoutActions : DbMigration
    {
        public override void Up()
        {
            // An automation whose actions are all soft-deleted counts as having none.
            Sql(@"UPDATE helpdesk.""Automations"" SET ""Deleted""=true WHERE ""Id"" 
                    NOT IN ( SELECT ""Automation_Id"" FROM helpdesk.""AutomationActions"" WHERE ""Deleted""= false)");
        }
        
        public override void Down()
        {
        }
    }
}
