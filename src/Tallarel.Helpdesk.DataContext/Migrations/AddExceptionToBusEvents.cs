/*
 * Adds a nullable text column named Exception to the helpdesk BusEvents table on upgrade, and
 * drops it, with any stored values, on downgrade.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddExceptionToBusEvents : DbMigration
    {
        public override void Up()
        {
            AddColumn("helpdesk.BusEvents", "Exception", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.BusEvents", "Exception");
        }
    }
}
