/*
 * Up and Down are both empty, so applying or rolling back this migration changes neither schema
 * nor data.
 */
namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Refactor_GetSessionUserId : DbMigration
    {
        public override void Up()
        {
            
        }
        
        public override void Down()
        {
        }
    }
}
