/*
 * Makes AutomationRuns.AutomationId nullable and ties it to Automations with a foreign key that
 * sets it to NULL when the automation is deleted. Down drops that constraint and makes the column
 * required again.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateAutomationRunForeignKeys : DbMigration
    {
        public override void Up()
        {
            AlterColumn("helpdesk.AutomationRuns", "AutomationId", c => c.Guid());
            
            // Runs that point at automations which no longer exist are cleared first, otherwise
            // adding the constraint would fail.
            Sql(@"UPDATE helpdesk.""AutomationRuns"" SET ""AutomationId"" = NULL WHERE ""AutomationId"" NOT IN (SELECT ""Id"" FROM helpdesk.""Automations"")");
            Sql(@"ALTER TABLE helpdesk.""AutomationRuns"" ADD CONSTRAINT ""FK_helpdesk.AutomationRuns_helpdesk.Automations_Id"" FOREIGN KEY (""AutomationId"") REFERENCES helpdesk.""Automations"" (""Id"") MATCH SIMPLE ON UPDATE NO ACTION ON DELETE SET NULL");
        }
        
        public override void Down()
        {
            Sql(@"ALTER TABLE helpdesk.""AutomationRuns"" DROP CONSTRAINT ""FK_helpdesk.AutomationRuns_helpdesk.Automations_Id""");
            AlterColumn("helpdesk.AutomationRuns", "AutomationId", c => c.Guid(nullable: false));
        }
    }
}
