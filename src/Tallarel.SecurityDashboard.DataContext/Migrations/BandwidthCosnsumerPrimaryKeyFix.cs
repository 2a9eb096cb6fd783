/*
 * Both methods are empty, so applying or reverting this step alters no table or key.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class BandwidthCosnsumerPrimaryKeyFix : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
