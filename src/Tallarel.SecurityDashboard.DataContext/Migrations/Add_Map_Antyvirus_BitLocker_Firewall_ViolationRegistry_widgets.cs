/*
 * Adds two nullable integer columns, MapId7 and SortField, to the shared Widgets table for every
 * widget row. Down drops them in reverse order of creation.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Add_Map_Antyvirus_BitLocker_Firewall_ViolationRegistry_widgets : DbMigration
    {
        public override void Up()
        {
            AddColumn("securitydashboard.Widgets", "MapId7", c => c.Int());
            AddColumn("securitydashboard.Widgets", "SortField", c => c.Int());
        }
        
        public override void Down()
        {
            // Dropping discards any values stored since Up ran.
            DropColumn("securitydashboard.Widgets", "SortField");
            DropColumn("securitydashboard.Widgets", "MapId7");
        }
    }
}
