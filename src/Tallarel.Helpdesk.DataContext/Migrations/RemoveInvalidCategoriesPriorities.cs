/*
 * Soft-deletes categories and priorities whose Name equals their Id as text; downgrade leaves the
 * flags set.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RemoveInvalidCategoriesPriorities : DbMigration
    {
        public override void Up()
        {
            // Id is cast to TEXT, so a name matches only the exact text form of its id.
            Sql("UPDATE \"helpdesk\".\"Categories\" SET \"Deleted\" = TRUE WHERE \"Id\"::TEXT = \"Name\"");
            Sql("UPDATE \"helpdesk\".\"Priorities\" SET \"Deleted\" = TRUE WHERE \"Id\"::TEXT = \"Name\"");
        }
        
        public override void Down()
        {
        }
    }
}
