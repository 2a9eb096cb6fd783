namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class ActivityUnitsUniqueIndexesReplacement : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            Sql(@"DROP INDEX IF EXISTS businessview.""UserWebsiteActivityUnits_IDX_UserWebsiteActivityUnit_WebsiteId_""
            ");

            Sql(@"DROP INDEX IF EXISTS businessview.""UserDailyWebsiteActivities_IDX_UserDailyWebsiteActivity_Website""
            ");

            Sql(@"
                CREATE UNIQUE INDEX ""UserWebsiteActivityUnits_IDX_WId_UId_SoU_AppId""
                  ON businessview.""UserWebsiteActivityUnits""
                  USING btree
                  (""Website_Id"", ""UserId"", ""StartOfUnit"", ""Application_Id"") 
                  WHERE ""Application_Id"" IS NOT NULL ;
            ");

            Sql(@"
                CREATE UNIQUE INDEX ""UserWebsiteActivityUnits_IDX_WId_UId_SoU""
                  ON businessview.""UserWebsiteActivityUnits""
                  USING btree
                  (""Website_Id"", ""UserId"", ""StartOfUnit"") 
                  WHERE ""Application_Id"" IS NULL ;
            ");

            Sql(@"
                CREATE UNIQUE INDEX ""UserDailyWebsiteActivities_IDX_WId_UId_SoU_AppId""
                  ON businessview.""UserDailyWebsiteActivities""
                  USING btree
                  (""Website_Id"", ""UserId"", ""StartOfUnit"", ""Application_Id"") 
                  WHERE ""Application_Id"" IS NOT NULL ;
            ");

            Sql(@"
                CREATE UNIQUE INDEX ""UserDailyWebsiteActivities_IDX_WId_UId_SoU""
                  ON businessview.""UserDailyWebsiteActivities""
                  USING btree
                  (""Website_Id"", ""UserId"", ""StartOfUnit"") 
                  WHERE ""Application_Id"" IS NULL ;
            ");
        }
        
        public override void Down()
        {
            Sql(@"DROP INDEX IF EXISTS businessview.""UserWebsiteActivityUnits_IDX_WId_UId_SoU_AppId""
            ");

            Sql(@"DROP INDEX IF EXISTS businessview.""UserWebsiteActivityUnits_IDX_WId_UId_SoU""
            ");

            Sql(@"DROP INDEX IF EXISTS businessview.""UserDailyWebsiteActivities_IDX_WId_UId_SoU_AppId""
            ");

            Sql(@"DROP INDEX IF EXISTS businessview.""UserDailyWebsiteActivities_IDX_WId_UId_SoU""
            ");

            Sql(@"
                CREATE UNIQUE INDEX ""UserWebsiteActivityUnits_IDX_UserWebsiteActivityUnit_WebsiteId_""
                  ON businessview.""UserWebsiteActivityUnits""
                  USING btree
                  (""Website_Id"", ""UserId"", ""StartOfUnit"", ""Application_Id"");
            ");

            Sql(@"
                CREATE UNIQUE INDEX ""UserDailyWebsiteActivities_IDX_UserDailyWebsiteActivity_Website""
                  ON businessview.""UserDailyWebsiteActivities""
                  USING btree
                  (""Website_Id"", ""UserId"", ""StartOfUnit"", ""Application_Id"");
            ");
        }

        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(ActivityUnitsUniqueIndexesReplacement));
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201902080708445_ActivityUnitsUniqueIndexesReplacement"; }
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
