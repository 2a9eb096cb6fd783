/*
 * Adds two text columns to automation-run ticket events and fills them from existing action runs,
 * so each row holds the Ids of its run's action events, joined by '|'. Up adds the nullable
 * columns before the backfill SQL because the UPDATE writes to them; Down only drops the two
 * columns again.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddSucceededAndFailedActionEventFields : DbMigration
    {
        public override void Up()
        {
            AddColumn("helpdesk.TicketEvents", "TicketAutomationRunEvent_SucceededActionEventIdsSerialized", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketAutomationRunEvent_FailedActionEventIdsSerialized", c => c.String());
            
            // For each automation-run event missing either list, the subqueries collect the
            // TicketEvents linked through ActionRuns that have the same AutomationRun_Id and
            // Ticket_Id, split on Succeeded. For example, if events A and C succeeded and B
            // failed, the columns get 'A|C' and 'B'. array_to_string turns an empty result into an
            // empty string, not NULL, so the row no longer matches the filter.
            Sql(@"
               UPDATE helpdesk.""TicketEvents"" AS te SET 
                  ""TicketAutomationRunEvent_SucceededActionEventIdsSerialized"" = 
                  array_to_string(ARRAY(
                    SELECT te2.""Id"" FROM ""helpdesk"".""ActionRuns"" ar
                    JOIN ""helpdesk"".""TicketEvents"" te2 ON te2.""Id"" = ar.""TicketEvent_Id""
                    WHERE 
                    ar.""Succeeded"" = TRUE
                    AND te.""AutomationRun_Id"" = ar.""AutomationRun_Id""
                    AND te2.""Ticket_Id"" = te.""Ticket_Id""
                  ), '|'),
                  ""TicketAutomationRunEvent_FailedActionEventIdsSerialized"" = array_to_string(ARRAY(
                    SELECT te2.""Id"" FROM ""helpdesk"".""ActionRuns"" ar
                    JOIN ""helpdesk"".""TicketEvents"" te2 ON te2.""Id"" = ar.""TicketEvent_Id""
                    WHERE 
                    ar.""Succeeded"" = FALSE
                    AND te.""AutomationRun_Id"" = ar.""AutomationRun_Id""
                    AND te2.""Ticket_Id"" = te.""Ticket_Id""
                  ), '|')
                WHERE ""Discriminator"" = 'TicketAutomationRunEvent'
                AND (
                    ""TicketAutomationRunEvent_FailedActionEventIdsSerialized"" IS NULL
                    OR ""TicketAutomationRunEvent_SucceededActionEventIdsSerialized"" IS NULL
                )
            ");
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.TicketEvents", "TicketAutomationRunEvent_FailedActionEventIdsSerialized");
            DropColumn("helpdesk.TicketEvents", "TicketAutomationRunEvent_SucceededActionEventIdsSerialized");
        }
    }
}
