/*
 * Defines a schema migration whose Up and Down are both empty, so applying or reverting it runs no
 * database operations.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddedHasAccessToSmartTimeToUser : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
