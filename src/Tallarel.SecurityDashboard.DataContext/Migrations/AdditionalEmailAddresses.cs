/*
 * Applying or reverting this migration changes no schema, since Up and Down are empty.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class AdditionalEmailAddresses : DbMigration
    {
        public override void Up()
        {

        }
        
        public override void Down()
        {

        }
    }
}
