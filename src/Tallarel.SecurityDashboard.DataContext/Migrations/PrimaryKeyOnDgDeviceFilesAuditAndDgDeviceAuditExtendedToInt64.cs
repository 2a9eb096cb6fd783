/*
 * Up and Down contain no operations, so running either direction leaves the schema untouched.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class PrimaryKeyOnDgDeviceFilesAuditAndDgDeviceAuditExtendedToInt64 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
