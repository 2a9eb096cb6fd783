/*
 * Up and Down are empty, so applying or reverting this migration changes no schema.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class UserRemoteAccessDeviceId : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
