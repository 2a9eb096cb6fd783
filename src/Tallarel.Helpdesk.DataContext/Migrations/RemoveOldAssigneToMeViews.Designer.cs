using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RemoveOldAssigneToMeViews : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RemoveOldAssigneToMeViews));

        public override void Up()
        {
            Sql(@"INSERT INTO helpdesk.""TicketAssignmentsViewCondition""( ""ViewConditions.Id"", ""Users.Id"")
					SELECT VC.""Id"" AS ""ViewConditions.Id"",
							 V.""UserCustomFiltering_Id"" AS ""Users.Id""
					FROM helpdesk.""ViewConditions"" VC
					JOIN helpdesk.""Views"" V
						ON VC.""View_Conditions_Id"" = V.""Id""
					WHERE V.""ViewType"" = 2;");
        }
        
        public override void Down()
        {
        }

        string IMigrationMetadata.Id
        {
            get { return "201708311401179_RemoveOldAssigneToMeViews"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
