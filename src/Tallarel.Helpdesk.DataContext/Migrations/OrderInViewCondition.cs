/*
 * Adds a non-null integer Order column to ViewConditions, with existing rows given 0. Down drops
 * the column and its values.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class OrderInViewCondition : DbMigration
    {
        public override void Up()
        {
            AddColumn("helpdesk.ViewConditions", "Order", c => c.Int(nullable: false, defaultValue: 0));
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.ViewConditions", "Order");
        }
    }
}
