/*
 * Neither Up nor Down issues any operation, so this step leaves every table as it was.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddedUserOriginatedToDateguardWidgetViews : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
