/*
 * Switches UserGroups.Id between database-generated and supplied values. Up turns identity off, so
 * each insert must give its own id. Down turns identity back on.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ChangeUserGroupIdToCodeGeneration : DbMigration
    {
        public override void Up()
        {
            AlterColumn("helpdesk.UserGroups", "Id", c => c.Int(nullable: false, identity: false));
        }
        
        public override void Down()
        {
            AlterColumn("helpdesk.UserGroups", "Id", c => c.Int(nullable: false, identity: true));
        }
    }
}
