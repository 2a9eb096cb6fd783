/*
 * Up and Down are both empty, so applying or reverting this step changes no schema.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddedSeparateDateAndTimeColumnsToDataGuardWidgets : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
