/*
 * Removes the Titles text column from the two daily activity tables and adds it back on rollback.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DeletedTitlesFieldFromDailyActivities : DbMigration
    {
        public override void Up()
        {
            DropColumn("businessview.UserDailyApplicationActivities", "Titles");
            DropColumn("businessview.UserDailyWebsiteActivities", "Titles");
        }
        
        /// <summary>
        /// Data dropped by Up is not recovered; the columns come back as non-nullable strings.
        /// </summary>
        public override void Down()
        {
            AddColumn("businessview.UserDailyWebsiteActivities", "Titles", c => c.String(nullable: false));
            AddColumn("businessview.UserDailyApplicationActivities", "Titles", c => c.String(nullable: false));
        }
    }
}
