namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UserSubordinatesViewAdded : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            Sql(@"CREATE OR REPLACE VIEW businessview.""UserAllSubordinates"" AS 
				 WITH RECURSIVE 
						 subordinates AS (
						 SELECT u.""Id"" as ""User_Id"",  x.""Id"" as ""UserSubordinate_Id""
						   FROM businessview.""Users"" u 
						   LEFT JOIN businessview.""Users"" x ON x.""IdUserSupervisor"" = u.""Id"" 
						   WHERE  x.""IdUserSupervisor"" IS NOT NULL
						  
						UNION 
						 SELECT s.""User_Id"" as ""UserSubordinate_Id"",
							u.""Id"" as ""SubordinateId""
							FROM subordinates s 
						LEFT JOIN   businessview.""Users"" u   ON u.""IdUserSupervisor"" = s.""UserSubordinate_Id"" 
					WHERE  u.""IdUserSupervisor"" IS NOT NULL
					)     
				 SELECT * from  subordinates  ");
        }
        
        public override void Down()
        {
            Sql(@"DROP VIEW businessview.""UserAllSubordinates""");
        }

        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(UserSubordinatesViewAdded));
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201902131313390_UserSubordinatesViewAdded"; }
        }
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
