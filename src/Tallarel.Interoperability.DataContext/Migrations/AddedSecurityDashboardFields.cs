/*
 * Adds three non-nullable columns to interoperability.Users and drops them again on rollback.
 */
namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddedSecurityDashboardFields : DbMigration
    {
        public override void Up()
        {
            // The defaults fill rows that already exist, so UserRoleSd and Modules start at 0 and
            // HasAccessToSecurityDashboard starts at false.
            AddColumn("interoperability.Users", "UserRoleSd", c => c.Int(nullable: false, defaultValue: 0));
            AddColumn("interoperability.Users", "HasAccessToSecurityDashboard", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("interoperability.Users", "Modules", c => c.Int(nullable: false, defaultValue: 0));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse order of Up, and any values stored in them are
            // lost.
            DropColumn("interoperability.Users", "Modules");
            DropColumn("interoperability.Users", "HasAccessToSecurityDashboard");
            DropColumn("interoperability.Users", "UserRoleSd");
        }
    }
}
