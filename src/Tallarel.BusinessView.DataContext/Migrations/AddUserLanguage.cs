/*
 * Adds a string column UserLanguage to the businessview.Users table on upgrade, and drops it with
 * its stored values on downgrade.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddUserLanguage : DbMigration
    {
        public override void Up()
        {
            AddColumn("businessview.Users", "UserLanguage", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("businessview.Users", "UserLanguage");
        }
    }
}
