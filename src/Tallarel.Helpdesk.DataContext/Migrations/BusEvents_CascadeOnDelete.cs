namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class BusEvents_CascadeOnDelete : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(BusEvents_CascadeOnDelete));
        
        string IMigrationMetadata.Id
        {
            get { return "202205180925011_BusEvents_CascadeOnDelete"; }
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
            DropForeignKey("helpdesk.HandlerEvents", "EventId", "helpdesk.BusEvents");
            AddForeignKey("helpdesk.HandlerEvents", "EventId", "helpdesk.BusEvents", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.HandlerEvents", "EventId", "helpdesk.BusEvents");
            AddForeignKey("helpdesk.HandlerEvents", "EventId", "helpdesk.BusEvents", "Id");
        }
    }
}
