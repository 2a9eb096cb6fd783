/*
 * Adds a non-null IsImportedFromActiveDirectory flag to Users and removes it on rollback.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddedIsImportedFromActiveDirectoryToUsers : DbMigration
    {
        public override void Up()
        {
            // The default of false fills existing rows, so the NOT NULL column can be added.
            AddColumn("businessview.Users", "IsImportedFromActiveDirectory", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("businessview.Users", "IsImportedFromActiveDirectory");
        }
    }
}
