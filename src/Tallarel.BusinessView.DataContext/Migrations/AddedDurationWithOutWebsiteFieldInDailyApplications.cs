/*
 * Adds a nullable integer column, DurationWithoutWebsites, to
 * businessview.UserDailyApplicationActivities, so existing rows hold null. Down drops the column.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddedDurationWithOutWebsiteFieldInDailyApplications : DbMigration
    {
        public override void Up()
        {
            AddColumn("businessview.UserDailyApplicationActivities", "DurationWithoutWebsites", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("businessview.UserDailyApplicationActivities", "DurationWithoutWebsites");
        }
    }
}
