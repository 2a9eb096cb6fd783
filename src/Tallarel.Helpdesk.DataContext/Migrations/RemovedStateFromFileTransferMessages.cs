/*
 * Makes FileSize required on helpdesk.PrivateMessages and drops the State column.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RemovedStateFromFileTransferMessages : DbMigration
    {
        public override void Up()
        {
            // File transfer messages with no FileSize are set to 0 first, so the NOT NULL change
            // on the next line does not fail on those rows.
            Sql("UPDATE \"helpdesk\".\"PrivateMessages\" SET \"FileSize\" = 0 WHERE \"Discriminator\" = 'FileTransferMessage' AND \"FileSize\" IS NULL");
            AlterColumn("helpdesk.PrivateMessages", "FileSize", c => c.Long(nullable: false));
            DropColumn("helpdesk.PrivateMessages", "State");
        }
        
        public override void Down()
        {
            // Down adds State back without its earlier values and makes FileSize an int column,
            // still non-nullable.
            AddColumn("helpdesk.PrivateMessages", "State", c => c.Int(nullable: false));
            AlterColumn("helpdesk.PrivateMessages", "FileSize", c => c.Int(nullable: false));
        }
    }
}
