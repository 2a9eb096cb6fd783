/*
 * For each LastUpdatedCondition row, inserts a StatusCondition row in the same automation with
 * operator 1 and argument 4; downgrade leaves these rows in place.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ExtendLastUpdateConditioOfTicketStatusCondition : DbMigration
    {
        public override void Up()
        {
            // Each new Id is a UUID built from an md5 of a random number and the clock time, so
            // every inserted row gets its own key.
            Sql(@"INSERT INTO helpdesk.""AutomationConditions""  (""Id"", ""Automation_Conditions_Id"", ""type"", ""StatusCondition_Operator"", ""StatusCondition_Argument"")
                    SELECT md5(random()::text || clock_timestamp()::text)::uuid, ""Automation_Conditions_Id"", 'StatusCondition', 1, 4
                    FROM helpdesk.""AutomationConditions"" WHERE type = 'LastUpdatedCondition'");
        }
        
        public override void Down()
        {
        }
    }
}
