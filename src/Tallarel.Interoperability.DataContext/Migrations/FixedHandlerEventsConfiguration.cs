/*
 * Merges two columns on HandlerEvents. The EventId values are kept in the column that carried the
 * foreign key to BusEvents, and that column is then renamed to EventId and made required. Down
 * splits the column back into BusEvent_Id and a separate EventId that hold the same values.
 */
namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FixedHandlerEventsConfiguration : DbMigration
    {
        public override void Up()
        {
            // The key and index on BusEvent_Id are dropped before the column is rewritten and
            // renamed.
            DropForeignKey("interoperability.HandlerEvents", "BusEvent_Id", "interoperability.BusEvents");
            DropIndex("interoperability.HandlerEvents", new[] { "BusEvent_Id" });
            // This copy has to run before EventId is dropped on the next line, or its values would
            // be lost.
            Sql("UPDATE interoperability.\"HandlerEvents\" SET \"BusEvent_Id\"=\"EventId\"");
            DropColumn("interoperability.HandlerEvents", "EventId");
            RenameColumn("interoperability.HandlerEvents", "BusEvent_Id", "EventId");
            // This succeeds only if every row has an EventId after the copy, because the column
            // becomes non-nullable.
            AlterColumn("interoperability.HandlerEvents", "EventId", c => c.Int(nullable: false));
            CreateIndex("interoperability.HandlerEvents", "EventId");
            AddForeignKey("interoperability.HandlerEvents", "EventId", "interoperability.BusEvents", "Id");
        }
        
        public override void Down()
        {
            DropIndex("interoperability.HandlerEvents", new[] { "EventId" });
            AlterColumn("interoperability.HandlerEvents", "EventId", c => c.Int());
            RenameColumn("interoperability.HandlerEvents", "EventId", "BusEvent_Id");
            // The new column is nullable at first so it can be added to rows that already exist.
            // It is made non-nullable once the update has filled it from BusEvent_Id.
            AddColumn("interoperability.HandlerEvents", "EventId", c => c.Int(nullable: true));
            Sql("UPDATE interoperability.\"HandlerEvents\" SET \"EventId\"=\"BusEvent_Id\"");
            AlterColumn("interoperability.HandlerEvents", "EventId", c => c.Int(nullable: false));
            CreateIndex("interoperability.HandlerEvents", "BusEvent_Id");
        }
    }
}
