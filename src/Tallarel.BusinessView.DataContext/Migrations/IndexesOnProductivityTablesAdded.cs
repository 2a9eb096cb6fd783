/*
 * Adds single-column indexes to four activity tables. The two daily tables get StartOfUnit and
 * UserId indexes, and both website tables also get Application_Id. Down removes the same eight
 * indexes.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class IndexesOnProductivityTablesAdded : DbMigration
    {
        public override void Up()
        {
            // Each call indexes one column and gives the index an explicit name. The same names,
            // such as IDX_UserId, are used on several tables. Each DropIndex in Down therefore
            // needs the table name as well as the index name.
            CreateIndex("businessview.UserDailyApplicationActivities", "StartOfUnit", name: "IDX_StartOfUnit");
            CreateIndex("businessview.UserDailyApplicationActivities", "UserId", name: "IDX_UserId");
            CreateIndex("businessview.UserDailyWebsiteActivities", "StartOfUnit", name: "IDX_StartOfUnit");
            CreateIndex("businessview.UserDailyWebsiteActivities", "UserId", name: "IDX_UserId");
            CreateIndex("businessview.UserDailyWebsiteActivities", "Application_Id", name: "IDX_Application_Id");
            CreateIndex("businessview.UserApplicationActivityUnits", "UserId", name: "IDX_UserId");
            CreateIndex("businessview.UserWebsiteActivityUnits", "UserId", name: "IDX_UserId");
            CreateIndex("businessview.UserWebsiteActivityUnits", "Application_Id", name: "IDX_Application_Id");
        }
        
        /// <summary>
        /// Down removes the indexes in the same order that Up created them.
        /// </summary>
        public override void Down()
        {
            // These drops use the IDX_ names given in Up.
            DropIndex("businessview.UserDailyApplicationActivities", "IDX_StartOfUnit");
            DropIndex("businessview.UserDailyApplicationActivities", "IDX_UserId");
            DropIndex("businessview.UserDailyWebsiteActivities", "IDX_StartOfUnit");
            DropIndex("businessview.UserDailyWebsiteActivities", "IDX_UserId");
            DropIndex("businessview.UserDailyWebsiteActivities", "IDX_Application_Id");
            DropIndex("businessview.UserApplicationActivityUnits", "IDX_UserId");
            DropIndex("businessview.UserWebsiteActivityUnits", "IDX_UserId");
            DropIndex("businessview.UserWebsiteActivityUnits", "IDX_Application_Id");
        }
    }
}
