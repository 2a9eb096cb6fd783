/*
 * Adds a non-nullable VncEnabled flag to interoperability.Users and drops it on rollback.
 */
namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddedVNCEnabledOnUser : DbMigration
    {
        public override void Up()
        {
            // Existing rows get true from the default, so the flag starts on for every row already
            // present.
            AddColumn("interoperability.Users", "VncEnabled", c => c.Boolean(nullable: false, defaultValue: true));
        }
        
        public override void Down()
        {
            DropColumn("interoperability.Users", "VncEnabled");
        }
    }
}
