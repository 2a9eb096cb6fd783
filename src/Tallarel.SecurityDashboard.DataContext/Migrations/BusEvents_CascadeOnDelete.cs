/*
 * Makes deleting a bus event also delete the HandlerEvents rows that reference it through EventId.
 * Down puts back a key without cascading.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class BusEvents_CascadeOnDelete : DbMigration
    {
        public override void Up()
        {
            // DbMigration has no operation that changes a key's delete rule, so the key is dropped
            // and then added again.
            DropForeignKey("securitydashboard.HandlerEvents", "EventId", "securitydashboard.BusEvents");
            AddForeignKey("securitydashboard.HandlerEvents", "EventId", "securitydashboard.BusEvents", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("securitydashboard.HandlerEvents", "EventId", "securitydashboard.BusEvents");
            AddForeignKey("securitydashboard.HandlerEvents", "EventId", "securitydashboard.BusEvents", "Id");
        }
    }
}
