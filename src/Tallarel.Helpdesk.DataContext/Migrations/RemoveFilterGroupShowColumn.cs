/*
 * Drops the Show column from helpdesk.FilterGroups; Down adds it back as a non-nullable boolean
 * defaulting to false, so earlier values are lost.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RemoveFilterGroupShowColumn : DbMigration
    {
        public override void Up()
        {
            DropColumn("helpdesk.FilterGroups", "Show");
        }
        
        public override void Down()
        {
            AddColumn("helpdesk.FilterGroups", "Show", c => c.Boolean(nullable: false, defaultValue: false));
        }
    }
}
