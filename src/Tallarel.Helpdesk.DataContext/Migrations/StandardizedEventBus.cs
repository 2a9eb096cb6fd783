namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class StandardizedEventBus : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(StandardizedEventBus));
        
        string IMigrationMetadata.Id
        {
            get { return "202202261005001_StandardizedEventBus"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateIndex("helpdesk.HandlerEvents", "EventId");
            Sql(@"DELETE FROM helpdesk.""HandlerEvents""
USING helpdesk.""HandlerEvents"" h
LEFT JOIN helpdesk.""BusEvents"" e ON e.""Id"" = h.""EventId""
WHERE e.""Id"" IS NULL AND h.""Id"" = ""HandlerEvents"".""Id""");
            AddForeignKey("helpdesk.HandlerEvents", "EventId", "helpdesk.BusEvents", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.HandlerEvents", "EventId", "helpdesk.BusEvents");
            DropIndex("helpdesk.HandlerEvents", new[] { "EventId" });
        }
    }
}
