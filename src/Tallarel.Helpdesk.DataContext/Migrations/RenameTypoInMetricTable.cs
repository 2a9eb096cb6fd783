namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RenameTypoInMetricTable : DbMigration
    {
        public override void Up()
        {
            // This is a rename. Every row keeps in UseWorkingHours whatever UseWokringHours held; the
            // column defaults to false.
            RenameColumn("helpdesk.Metrics", "UseWokringHours", "UseWorkingHours");
            AlterColumn("helpdesk.Metrics", "UseWorkingHours", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            // The old column comes back with no default value.
            AddColumn("helpdesk.Metrics", "UseWokringHours", c => c.Boolean(nullable: false));
            DropColumn("helpdesk.Metrics", "UseWorkingHours");
        }
    }
}
