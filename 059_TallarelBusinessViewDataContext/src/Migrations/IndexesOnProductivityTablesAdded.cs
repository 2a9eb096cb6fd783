namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class IndexesOnProductivityTablesAdded : DbMigration
    {
        public override void Up()
        {
            // These indexes serve filtering of daily and unit activity by user, by period start,
            // and by application. Index names repeat across tables, so each name is only unique
            // together with its table.
            CreateIndex("businessview.UserDailyApplicationActivities", "StartOfUnit", name: "IDX_StartOfUnit");
            CreateIndex("businessview.UserDailyApplicationActivities", "UserId", name: "IDX_UserId");
            CreateIndex("businessview.UserDailyWebsiteActivities", "StartOfUnit", name: "IDX_StartOfUnit");
            CreateIndex("businessview.UserDailyWebsiteActivities", "UserId", name: "IDX_UserId");
            CreateIndex("businessview.UserDailyWebsiteActivities", "Application_Id", name: "IDX_Application_Id");
            CreateIndex("businessview.UserApplicationActivityUnits", "UserId", name: "IDX_UserId");
            CreateIndex("businessview.UserWebsiteActivityUnits", "UserId", name: "IDX_UserId");
            CreateIndex("businessview.UserWebsiteActivityUnits", "Application_Id", name: "IDX_Application_Id");
        }
        
        public override void Down()
        {
            // These drops name the columns rather than the IDX_ names given in Up, so the index
            // name is derived from the table and column.
            DropIndex("businessview.UserDailyApplicationActivities", new[] { "StartOfUnit" });
            DropIndex("businessview.UserDailyApplicationActivities", new[] { "UserId" });
            DropIndex("businessview.UserDailyWebsiteActivities", new[] { "StartOfUnit" });
            DropIndex("businessview.UserDailyWebsiteActivities", new[] { "UserId" });
            DropIndex("businessview.UserDailyWebsiteActivities", new[] { "Application_Id" });
            DropIndex("businessview.UserApplicationActivityUnits", new[] { "UserId" });
            DropIndex("businessview.UserWebsiteActivityUnits", new[] { "UserId" });
            DropIndex("businessview.UserWebsiteActivityUnits", new[] { "Application_Id" });
        }
    }
}
