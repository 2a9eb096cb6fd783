namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Linq;
    using System.Linq.Expressions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RefactorAbsences : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        internal const string DropPendingReplacementsViewQuery = @"DROP VIEW helpdesk.""PendingReplacements"";";


        // NOTE: we may want to filter out all the absences which end date is today 23:59 in user's timezone 
        // or generally passed in some point in time in the past thus this records would lead to temporary circle (user preferences take time to update)
        internal const string CreatePendingReplacementsViewQuery = @"
            CREATE VIEW helpdesk.""PendingReplacements""(""AbsenceStartDate"", ""AbsenceEndDate"", ""AbsentUser_Id"", ""ReplacementUser_Id"") AS
                WITH RECURSIVE rec AS(
                    SELECT ab.""StartDate"", ab.""EndDate"", ab.""AbsentUser_Id"", ab.""ReplacementUser_Id""
                    FROM helpdesk.""Absences"" AS ab
                    LEFT OUTER JOIN helpdesk.""Absences"" replacement
                        ON ab.""ReplacementUser_Id"" = replacement.""AbsentUser_Id"" 
                        AND replacement.""StartDate"" <= timezone('UTC', current_timestamp) AND replacement.""EndDate"" > timezone('UTC', current_timestamp)
                    WHERE 
                        replacement.""AbsentUser_Id"" IS null
                        AND ab.""StartDate"" <= timezone('UTC', current_timestamp) AND ab.""EndDate"" > timezone('UTC', current_timestamp) 
                UNION ALL
                    SELECT ab.""StartDate"", ab.""EndDate"", ab.""AbsentUser_Id"", rec.""ReplacementUser_Id""
                    FROM rec
                    JOIN helpdesk.""Absences"" as ab
                        ON ab.""ReplacementUser_Id"" = rec.""AbsentUser_Id""
                        AND ab.""StartDate"" <= timezone('UTC', current_timestamp) AND ab.""EndDate"" > timezone('UTC', current_timestamp)
                ) 
                SELECT ""StartDate"" as ""AbsenceStartDate"", ""EndDate"" as ""AbsenceEndDate"", ""AbsentUser_Id"", ""ReplacementUser_Id""
                from rec;";

        public override void Up()
        {
            CreateIndex("helpdesk.Absences", new string[] { "StartDate", "EndDate" });

            Sql(CreatePendingReplacementsViewQuery);
        }
        
        public override void Down()
        {
            DropIndex("helpdesk.Absences", new string[] { "StartDate", "EndDate" });

            Sql(DropPendingReplacementsViewQuery);
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201608311202047_RefactorAbsences"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(RefactorAbsences));
    }
}
