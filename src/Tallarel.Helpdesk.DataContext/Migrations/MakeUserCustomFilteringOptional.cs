/*
 * Makes Views.UserCustomFiltering_Id nullable in Up and required again in Down, rebuilding its
 * index around each change.
 */
using System.Data.Entity.Migrations;
 
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    public partial class MakeUserCustomFilteringOptional : DbMigration
    {
        public override void Up()
        {
            // The index is dropped first because the column is altered while no index covers it.
            DropIndex("helpdesk.Views", new[] { "UserCustomFiltering_Id" });
            AlterColumn("helpdesk.Views", "UserCustomFiltering_Id", c => c.Int());
            CreateIndex("helpdesk.Views", "UserCustomFiltering_Id");
        }
        
        public override void Down()
        {
            DropIndex("helpdesk.Views", new[] { "UserCustomFiltering_Id" });
            // The default of 0 gives a value to rows left null while the column was optional.
            AlterColumn("helpdesk.Views", "UserCustomFiltering_Id", c => c.Int(nullable: false, defaultValue: 0));
            CreateIndex("helpdesk.Views", "UserCustomFiltering_Id");
        }
    }
}
