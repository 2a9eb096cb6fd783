/*
 * Adds two non-nullable flags, AllowDesktopPreview and AccessToContactsPage, to
 * interoperability.Users and removes them on rollback.
 */
namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SmarTimeContactAttributes : DbMigration
    {
        public override void Up()
        {
            // Both defaults are true, so every row that already exists starts with both flags on.
            AddColumn("interoperability.Users", "AllowDesktopPreview", c => c.Boolean(nullable: false, defaultValue: true));
            AddColumn("interoperability.Users", "AccessToContactsPage", c => c.Boolean(nullable: false, defaultValue: true));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse order of Up.
            DropColumn("interoperability.Users", "AccessToContactsPage");
            DropColumn("interoperability.Users", "AllowDesktopPreview");
        }
    }
}
