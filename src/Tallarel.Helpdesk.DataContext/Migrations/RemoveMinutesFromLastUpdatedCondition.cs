namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Linq.Expressions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RemoveMinutesFromLastUpdatedCondition : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        const string RemoveOptionMinutesQuery = @"
            UPDATE helpdesk.""AutomationConditions""
                SET ""LastUpdatedCondition_Argument"" = 
                    (Case ""LastUpdatedCondition_Argument"" /60 
                        WHEN 0 THEN 1
                        ELSE ""LastUpdatedCondition_Argument"" /60 
                    END),
                    ""LastUpdatedCondition_Operator"" = 0
            WHERE 
                type = 'LastUpdatedCondition'
                AND ""LastUpdatedCondition_Operator"" = 2";

        public override void Up()
        {
            Sql(RemoveOptionMinutesQuery);
        }
        
        public override void Down()
        {
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201609060744580_RemoveMinutesFromLastUpdatedCondition"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(RemoveMinutesFromLastUpdatedCondition));
    }
}
