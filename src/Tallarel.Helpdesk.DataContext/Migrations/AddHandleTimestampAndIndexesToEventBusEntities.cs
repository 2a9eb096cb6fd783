namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AddHandleTimestampAndIndexesToEventBusEntities : DbMigration
    {
        public override void Up()
        {
            AddColumn("helpdesk.BusEvents", "HandleTimestamp", c => c.DateTime(nullable: false));
            AddColumn("helpdesk.HandlerEvents", "HandleTimestamp", c => c.DateTime(nullable: false));
            CreateIndex("helpdesk.BusEvents", "CreationDate");
            CreateIndex("helpdesk.BusEvents", "HandleTimestamp");
            CreateIndex("helpdesk.HandlerEvents", "CreationDate");
            CreateIndex("helpdesk.HandlerEvents", "HandleTimestamp");
        }
        
        public override void Down()
        {
            DropIndex("helpdesk.HandlerEvents", new[] { "HandleTimestamp" });
            DropIndex("helpdesk.HandlerEvents", new[] { "CreationDate" });
            DropIndex("helpdesk.BusEvents", new[] { "HandleTimestamp" });
            DropIndex("helpdesk.BusEvents", new[] { "CreationDate" });
            DropColumn("helpdesk.HandlerEvents", "HandleTimestamp");
            DropColumn("helpdesk.BusEvents", "HandleTimestamp");
        }
    }

    partial class AddHandleTimestampAndIndexesToEventBusEntities : System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(AddHandleTimestampAndIndexesToEventBusEntities));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201601111423511_AddHandleTimestampAndIndexesToEventBusEntities"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
