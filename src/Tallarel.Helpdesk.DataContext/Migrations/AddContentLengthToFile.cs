/*
 * Adds a required 64-bit ContentLength column to helpdesk.Files, filling existing rows with 0, and
 * drops it again when migrating down.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddContentLengthToFile : DbMigration
    {
        public override void Up()
        {
            AddColumn("helpdesk.Files", "ContentLength", c => c.Long(nullable: false, defaultValue: 0L));
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Files", "ContentLength");
        }
    }
}
