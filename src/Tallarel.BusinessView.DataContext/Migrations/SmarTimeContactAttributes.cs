/*
 * Up drops five tables from the businessview schema, with Users dropped last. Down is empty, so
 * reverting this migration recreates none of them.
 */
using System.Data.Entity.Migrations;
    
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class SmarTimeContactAttributes : DbMigration
    {
        public override void Up()
        {
            // IF EXISTS lets each drop succeed when its table is already absent.
            Sql("DROP TABLE IF EXISTS businessview.\"UserGroupUserGroups\";");
            Sql("DROP TABLE IF EXISTS businessview.\"UserUserGroups\";");
            Sql("DROP TABLE IF EXISTS businessview.\"UserUserMerged\";");
            Sql("DROP TABLE IF EXISTS businessview.\"UserGroups\";");
            Sql("DROP TABLE IF EXISTS businessview.\"Users\";");
        }
        
        public override void Down()
        {
        }
    }
}
