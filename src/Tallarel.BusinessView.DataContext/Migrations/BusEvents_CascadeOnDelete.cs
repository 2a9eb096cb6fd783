/*
 * Toggles delete cascading on the foreign key from HandlerEvents.EventId to BusEvents.Id. Up turns
 * cascading on and Down turns it off.
 */
using System.Data.Entity.Migrations;
    
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class BusEvents_CascadeOnDelete : DbMigration
    {
        public override void Up()
        {
            // Migrations offer no operation that changes a key's delete rule, so the key is
            // dropped and re-added.
            DropForeignKey("businessview.HandlerEvents", "EventId", "businessview.BusEvents");
            AddForeignKey("businessview.HandlerEvents", "EventId", "businessview.BusEvents", "Id", cascadeDelete: true);

        }
        
        public override void Down()
        {
            DropForeignKey("businessview.HandlerEvents", "EventId", "businessview.BusEvents");
            AddForeignKey("businessview.HandlerEvents", "EventId", "businessview.BusEvents", "Id", cascadeDelete: false);
        }
    }
}
