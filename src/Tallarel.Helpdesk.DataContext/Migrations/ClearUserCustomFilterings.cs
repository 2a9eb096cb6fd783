/*
 * Deletes every row from helpdesk.UserCustomFilterings; Down is empty, so rolling back does not
 * bring back the deleted rows.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ClearUserCustomFilterings : DbMigration
    {
        public override void Up()
        {
            Sql("DELETE FROM helpdesk.\"UserCustomFilterings\";");
        }
        
        public override void Down()
        {
        }
    }
}
