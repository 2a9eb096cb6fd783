namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RenameTypoInMetricTable : DbMigration
    {
        public override void Up()
        {
            // This is an add and a drop, not a rename. Every row gets false in UseWorkingHours
            // whatever UseWokringHours held.
            AddColumn("helpdesk.Metrics", "UseWorkingHours", c => c.Boolean(nullable: false, defaultValue: false));
            DropColumn("helpdesk.Metrics", "UseWokringHours");
        }
        
        public override void Down()
        {
            // The old column comes back with no default value.
            AddColumn("helpdesk.Metrics", "UseWokringHours", c => c.Boolean(nullable: false));
            DropColumn("helpdesk.Metrics", "UseWorkingHours");
        }
    }
}
