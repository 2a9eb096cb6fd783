namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class ModifiedCleanupActivityAllFunctionToDeletePrivateActivities : DbMigration, IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "202105240855290_ModifiedCleanupActivityAllFunctionToDeletePrivateActivities"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(ModifiedCleanupActivityAllFunctionToDeletePrivateActivities));

        internal static readonly string CreateFunction_CleanupActivityAll = @"CREATE OR REPLACE FUNCTION businessview.CleanupActivityAll()
        RETURNS INT
        LANGUAGE plpgsql
        AS $$
        DECLARE
        counterOfDeleted INT;
        rowCount INT;
        BEGIN
        counterOfDeleted:=0;
        -- RawApplicationActivities	 
        rowCount = (SELECT count(*) FROM businessview.""RawApplicationActivities"");
        TRUNCATE TABLE businessview.""RawApplicationActivities"";
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- RawWebsiteActivities		
        rowCount = (SELECT count(*) FROM businessview.""RawWebsiteActivities"");
        TRUNCATE TABLE businessview.""RawWebsiteActivities"";
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserApplicationActivityUnits
        rowCount = (SELECT count(*) FROM businessview.""UserApplicationActivityUnits"");
        TRUNCATE TABLE businessview.""UserApplicationActivityUnits"";
        counterOfDeleted:=counterOfDeleted + rowCount;
        -- UserWebsiteActivityUnits
        rowCount = (SELECT count(*) FROM businessview.""UserWebsiteActivityUnits"");
        TRUNCATE TABLE businessview.""UserWebsiteActivityUnits"";
        counterOfDeleted:=counterOfDeleted + rowCount;							 
        -- UserDailyApplicationActivities
        rowCount = (SELECT count(*) FROM businessview.""UserDailyApplicationActivities"");
        TRUNCATE TABLE businessview.""UserDailyApplicationActivities"";
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserDailyWebsiteActivities
        rowCount = (SELECT count(*) FROM businessview.""UserDailyWebsiteActivities"");
        TRUNCATE TABLE businessview.""UserDailyWebsiteActivities"";
        counterOfDeleted:=counterOfDeleted + rowCount;		
        -- -- PrivateActivityUnits
        rowCount = (SELECT count(*) FROM businessview.""PrivateActivityUnits"");
        TRUNCATE TABLE businessview.""PrivateActivityUnits"";
        counterOfDeleted:=counterOfDeleted + rowCount;		
        RETURN counterOfDeleted;
        END
        $$";
        
        public override void Up()
        {
            this.Sql(CreateFunction_CleanupActivityAll);
        }
        
        public override void Down()
        {
            this.Sql(@"CREATE OR REPLACE FUNCTION businessview.CleanupActivityAll()
        RETURNS INT
        LANGUAGE plpgsql
        AS $$
        DECLARE
        counterOfDeleted INT;
        rowCount INT;
        BEGIN
        counterOfDeleted:=0;
        -- RawApplicationActivities	 
        rowCount = (SELECT count(*) FROM businessview.""RawApplicationActivities"");
        TRUNCATE TABLE businessview.""RawApplicationActivities"";
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- RawWebsiteActivities		
        rowCount = (SELECT count(*) FROM businessview.""RawWebsiteActivities"");
        TRUNCATE TABLE businessview.""RawWebsiteActivities"";
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserApplicationActivityUnits
        rowCount = (SELECT count(*) FROM businessview.""UserApplicationActivityUnits"");
        TRUNCATE TABLE businessview.""UserApplicationActivityUnits"";
        counterOfDeleted:=counterOfDeleted + rowCount;
        -- UserWebsiteActivityUnits
        rowCount = (SELECT count(*) FROM businessview.""UserWebsiteActivityUnits"");
        TRUNCATE TABLE businessview.""UserWebsiteActivityUnits"";
        counterOfDeleted:=counterOfDeleted + rowCount;							 
        -- UserDailyApplicationActivities
        rowCount = (SELECT count(*) FROM businessview.""UserDailyApplicationActivities"");
        TRUNCATE TABLE businessview.""UserDailyApplicationActivities"";
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserDailyWebsiteActivities
        rowCount = (SELECT count(*) FROM businessview.""UserDailyWebsiteActivities"");
        TRUNCATE TABLE businessview.""UserDailyWebsiteActivities"";
        counterOfDeleted:=counterOfDeleted + rowCount;		
	    -- UserProductivityAlerts
	    rowCount = (SELECT count(*) FROM businessview.""UserProductivityAlerts"");
        TRUNCATE TABLE businessview.""UserProductivityAlerts"";
        counterOfDeleted:=counterOfDeleted + rowCount;	
        RETURN counterOfDeleted;
        END
        $$");
        }
    }
}
