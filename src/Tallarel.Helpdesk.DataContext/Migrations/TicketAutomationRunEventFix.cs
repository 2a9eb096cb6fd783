namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Linq.Expressions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class TicketAutomationRunEventFix : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            Sql(@"
                DO $$
                DECLARE 
                  inconsistanced_events CURSOR FOR 
                  SELECT 
                    ""Id"", 
                    ""TicketAutomationRunEvent_SucceededActionEventIdsSerialized"" AS ""SucceededActions"", 
                    ""TicketAutomationRunEvent_FailedActionEventIdsSerialized"" AS ""FailedActions"" 
                  FROM ""helpdesk"".""TicketEvents"" WHERE ""Id"" IN 
                  (
                    SELECT successActionEvents.""Id"" FROM 
                    ""helpdesk"".""TicketEvents"" e, 
                    (SELECT 
                      UNNEST(regexp_split_to_array(""TicketAutomationRunEvent_SucceededActionEventIdsSerialized"", E'\\|'))::UUID AS ""TicketEventActionId"",
                      ""Id""
                     FROM ""helpdesk"".""TicketEvents""
                     WHERE length(""TicketAutomationRunEvent_SucceededActionEventIdsSerialized"") > 0) successActionEvents
                    WHERE 
                    e.""Id"" = successActionEvents.""TicketEventActionId""
                    AND e.""Discriminator"" = 'TicketAutomationActionFailed'    
                    UNION
                    SELECT successActionEvents.""Id"" FROM 
                    ""helpdesk"".""TicketEvents"" e, 
                    (SELECT 
                      UNNEST(regexp_split_to_array(""TicketAutomationRunEvent_FailedActionEventIdsSerialized"", E'\\|'))::UUID AS ""TicketEventActionId"",
                      ""Id""
                     FROM ""helpdesk"".""TicketEvents""
                     WHERE length(""TicketAutomationRunEvent_FailedActionEventIdsSerialized"") > 0) successActionEvents
                    WHERE 
                    e.""Id"" = successActionEvents.""TicketEventActionId""
                    AND e.""Discriminator"" <> 'TicketAutomationActionFailed'
                  );
                  succeeded TEXT;
                BEGIN
                  FOR e IN inconsistanced_events LOOP
                    succeeded := e.""FailedActions"";
                    EXECUTE 'UPDATE ""helpdesk"".""TicketEvents"" SET ""TicketAutomationRunEvent_FailedActionEventIdsSerialized"" = ""TicketAutomationRunEvent_SucceededActionEventIdsSerialized"", ""TicketAutomationRunEvent_SucceededActionEventIdsSerialized"" = $1 WHERE ""Id"" = $2' USING succeeded, e.""Id"";
                  END LOOP;
                END $$
            ");
        }
        
        public override void Down()
        {
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201608251128458_TicketAutomationRunEventFix"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(TicketAutomationRunEventFix));
    }
}
