/*
 * Up adds one required boolean column to Users and one to UserGroups, and Down drops both in
 * reverse order.
 */
using System;
using System.Data.Entity.Migrations;
    
namespace Tallarel.BusinessView.DataContext.Migrations
{
    public partial class NewPropertiesForGroupsAndUsers : DbMigration
    {
        public override void Up()
        {
            // The explicit default of false gives rows that already exist a value for the new
            // non-null column.
            AddColumn("businessview.Users", "AccessDeniedToOthersUsers", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("businessview.UserGroups", "HasSupervisorAccessToProductivity", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // The columns are dropped in the reverse of the order Up added them.
            DropColumn("businessview.UserGroups", "HasSupervisorAccessToProductivity");
            DropColumn("businessview.Users", "AccessDeniedToOthersUsers");
        }
    }
}
