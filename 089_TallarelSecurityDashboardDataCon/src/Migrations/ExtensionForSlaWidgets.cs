namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ExtensionForSlaWidgets : DbMigration
    {
        /// <summary>
        /// Every existing widget row starts at 0, since the column cannot be null.
        /// </summary>
        public override void Up()
        {
            AddColumn("securitydashboard.Widgets", "DataTimeColumnMode", c => c.Int(nullable: false));            
        }
        
        /// <summary>
        /// Removes the column together with the values it held.
        /// </summary>
        public override void Down()
        {
            DropColumn("securitydashboard.Widgets", "DataTimeColumnMode");            
        }
    }
}
