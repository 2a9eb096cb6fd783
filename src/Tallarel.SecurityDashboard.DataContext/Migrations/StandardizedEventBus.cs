/*
 * Reworks the event-bus tables. HandlerEvents drops BusEvent_Id and its index, and its EventId
 * becomes non-nullable. Both tables gain indexes for handled-state, date and timestamp lookups.
 * Down drops the new indexes and rebuilds the older column layout.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class StandardizedEventBus : DbMigration
    {
        public override void Up()
        {
            // The index goes first, so the column drop does not rely on the database removing
            // dependent indexes.
            DropIndex("securitydashboard.HandlerEvents", new[] { "BusEvent_Id" });
            DropColumn("securitydashboard.HandlerEvents", "BusEvent_Id");
            // Making EventId non-nullable fails if any existing HandlerEvents row holds null in
            // it.
            AlterColumn("securitydashboard.HandlerEvents", "EventId", c => c.Int(nullable: false));
            // IX_Handled puts Handled before CreationDate, which serves queries that filter on
            // Handled and then sort or range by date. HandlerEvents gets an index with the same
            // name and columns, and Down drops both by that name.
            CreateIndex("securitydashboard.BusEvents", new[] { "Handled", "CreationDate" }, name: "IX_Handled");
            CreateIndex("securitydashboard.BusEvents", "CreationDate");
            CreateIndex("securitydashboard.BusEvents", "HandleTimestamp");
            CreateIndex("securitydashboard.HandlerEvents", "EventId");
            CreateIndex("securitydashboard.HandlerEvents", new[] { "Handled", "CreationDate" }, name: "IX_Handled");
            CreateIndex("securitydashboard.HandlerEvents", "Group");
            CreateIndex("securitydashboard.HandlerEvents", "CreationDate");
            CreateIndex("securitydashboard.HandlerEvents", "HandleTimestamp");
        }
        
        public override void Down()
        {
            DropIndex("securitydashboard.HandlerEvents", new[] { "HandleTimestamp" });
            DropIndex("securitydashboard.HandlerEvents", new[] { "CreationDate" });
            DropIndex("securitydashboard.HandlerEvents", new[] { "Group" });
            DropIndex("securitydashboard.HandlerEvents", "IX_Handled");
            DropIndex("securitydashboard.HandlerEvents", new[] { "EventId" });
            DropIndex("securitydashboard.BusEvents", new[] { "HandleTimestamp" });
            DropIndex("securitydashboard.BusEvents", new[] { "CreationDate" });
            DropIndex("securitydashboard.BusEvents", "IX_Handled");
            AlterColumn("securitydashboard.HandlerEvents", "EventId", c => c.Int(nullable: false));
            // The rename keeps the existing key values under BusEvent_Id, and the EventId added
            // next is a new, separate column.
            RenameColumn(table: "securitydashboard.HandlerEvents", name: "EventId", newName: "BusEvent_Id");
            AddColumn("securitydashboard.HandlerEvents", "EventId", c => c.Int(nullable: false));
            CreateIndex("securitydashboard.HandlerEvents", "BusEvent_Id");
        }
    }
}
