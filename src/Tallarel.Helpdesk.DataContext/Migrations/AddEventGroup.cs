namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddEventGroup : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201605061111105_AddEventGroup"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(AddEventGroup));
        
        public override void Up()
        {
            this.AddColumn("helpdesk.HandlerEvents", "Group", c => c.Int(nullable: false, defaultValue: 0));
            this.CreateIndex("helpdesk.HandlerEvents", "Group");
        }
        
        public override void Down()
        {
            this.DropIndex("helpdesk.HandlerEvents", new[] { "Group" });
            this.DropColumn("helpdesk.HandlerEvents", "Group");
        }
    }
}
