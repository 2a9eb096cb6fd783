/*
 * Adds a required CustomSettings text column to Users, with an empty string as default so existing
 * rows get a value; downgrade drops it.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UserCustomSettings : DbMigration
    {
        public override void Up()
        {
            AddColumn("helpdesk.Users", "CustomSettings", c => c.String(nullable: false, defaultValue: String.Empty));
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Users", "CustomSettings");
        }
    }
}
