namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Linq;
    using System.Linq.Expressions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RefactorAbsences2 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        // NOTE: we may want to filter out all the absences which end date is today 23:59 in user's timezone 
        // or generally passed in some point in time in the past thus this records would lead to temporary circle (user preferences take time to update)
        private const string DropOngoingAbsencesViewQuery = @"DROP VIEW helpdesk.""OngoingAbsences"";";

        private const string CreateOngoingAbsencesViewQuery = @"
            CREATE OR REPLACE VIEW helpdesk.""OngoingAbsences""(""Absence_Id"", ""AbsenceStartDate"", ""AbsenceEndDate"", ""AbsentUser_Id"", ""ReplacementUser_Id"") AS
                WITH RECURSIVE rec AS(
                    SELECT ab.""Id"", ab.""StartDate"", ab.""EndDate"", ab.""AbsentUser_Id"", ab.""ReplacementUser_Id""
                    FROM helpdesk.""Absences"" AS ab
                    LEFT OUTER JOIN helpdesk.""Absences"" replacement
                        ON ab.""ReplacementUser_Id"" = replacement.""AbsentUser_Id"" 
                        AND replacement.""StartDate"" <= timezone('UTC', current_timestamp) AND replacement.""EndDate"" > timezone('UTC', current_timestamp)
                    WHERE 
                        replacement.""AbsentUser_Id"" IS null
                        AND ab.""StartDate"" <= timezone('UTC', current_timestamp) AND ab.""EndDate"" > timezone('UTC', current_timestamp) 
                UNION ALL
                    SELECT ab.""Id"", ab.""StartDate"", ab.""EndDate"", ab.""AbsentUser_Id"", rec.""ReplacementUser_Id""
                    FROM rec
                    JOIN helpdesk.""Absences"" as ab
                        ON ab.""ReplacementUser_Id"" = rec.""AbsentUser_Id""
                        AND ab.""StartDate"" <= timezone('UTC', current_timestamp) AND ab.""EndDate"" > timezone('UTC', current_timestamp)
                ) 
                SELECT ""Id"" as ""Absence_Id"", ""StartDate"" as ""AbsenceStartDate"", ""EndDate"" as ""AbsenceEndDate"", ""AbsentUser_Id"", ""ReplacementUser_Id""
                from rec;";


        public override void Up()
        {
            Sql(RefactorAbsences.DropPendingReplacementsViewQuery);
            Sql(CreateOngoingAbsencesViewQuery);
        }
        
        public override void Down()
        {
            Sql(DropOngoingAbsencesViewQuery);
            Sql(RefactorAbsences.CreatePendingReplacementsViewQuery);
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201609051153043_RefactorAbsences2"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(RefactorAbsences2));
    }
}
