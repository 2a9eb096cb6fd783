namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public partial class EventBusAdded : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "businessview.BusEvents",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CreationDate = c.DateTime(nullable: false),
                        Handled = c.Boolean(nullable: false),
                        HandleTimestamp = c.DateTime(nullable: false),
                        DomainEventPayload = c.String(),
                        DomainEventType = c.String(),
                        Exception = c.String(),
                        SerializationDuration = c.Time(nullable: false, precision: 6),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => new { t.Handled, t.CreationDate }, name: "IDX_Handled")
                .Index(t => t.CreationDate)
                .Index(t => t.HandleTimestamp);
            
            CreateTable(
                "businessview.HandlerEvents",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        EventId = c.Int(nullable: false),
                        CreationDate = c.DateTime(nullable: false),
                        Handled = c.Boolean(nullable: false),
                        Group = c.Int(nullable: false),
                        HandlerType = c.String(),
                        DomainEventPayload = c.String(),
                        DomainEventType = c.String(),
                        StartTimestamp = c.DateTime(nullable: false),
                        HandleTimestamp = c.DateTime(nullable: false),
                        DeserializationDuration = c.Time(nullable: false, precision: 6),
                        HandlingDuration = c.Time(nullable: false, precision: 6),
                        Exception = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("businessview.BusEvents", t => t.EventId)
                .Index(t => t.EventId)
                .Index(t => new { t.Handled, t.CreationDate }, name: "IDX_Handled")
                .Index(t => t.CreationDate)
                .Index(t => t.Group)
                .Index(t => t.HandleTimestamp);
            
        }
        
        public override void Down()
        {
            DropForeignKey("businessview.HandlerEvents", "EventId", "businessview.BusEvents");
            DropIndex("businessview.HandlerEvents", new[] { "HandleTimestamp" });
            DropIndex("businessview.HandlerEvents", new[] { "Group" });
            DropIndex("businessview.HandlerEvents", new[] { "CreationDate" });
            DropIndex("businessview.HandlerEvents", "IDX_Handled");
            DropIndex("businessview.HandlerEvents", new[] { "EventId" });
            DropIndex("businessview.BusEvents", new[] { "HandleTimestamp" });
            DropIndex("businessview.BusEvents", new[] { "CreationDate" });
            DropIndex("businessview.BusEvents", "IDX_Handled");
            DropTable("businessview.HandlerEvents");
            DropTable("businessview.BusEvents");
        }
    }
}
