/*
 * Rebuilds the HandlerEvents.EventId foreign key with cascade delete, so deleting a BusEvents row
 * also deletes the HandlerEvents rows that point to it. Down puts back the key without cascade.
 */
namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class BusEvents_CascadeOnDelete : DbMigration
    {
        public override void Up()
        {
            // The delete rule is fixed when a foreign key is created, so the key has to be dropped
            // and added again to change it.
            DropForeignKey("interoperability.HandlerEvents", "EventId", "interoperability.BusEvents");
            AddForeignKey("interoperability.HandlerEvents", "EventId", "interoperability.BusEvents", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("interoperability.HandlerEvents", "EventId", "interoperability.BusEvents");
            AddForeignKey("interoperability.HandlerEvents", "EventId", "interoperability.BusEvents", "Id");
        }
    }
}
