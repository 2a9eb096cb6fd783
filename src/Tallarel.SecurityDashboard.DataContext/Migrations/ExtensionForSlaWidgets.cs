/*
 * Adds a nullable integer DataTimeColumnMode column to the shared Widgets table, where existing
 * rows start as null. Down drops the column and its values.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ExtensionForSlaWidgets : DbMigration
    {
        public override void Up()
        {
            AddColumn("securitydashboard.Widgets", "DataTimeColumnMode", c => c.Int());            
        }
        
        public override void Down()
        {
            DropColumn("securitydashboard.Widgets", "DataTimeColumnMode");            
        }
    }
}
