namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddIgnoreNotificationSettings : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddIgnoreNotificationSettings));
        
        public override void Up()
        {
            CreateTable(
                "helpdesk.IgnoreNotificationSettings",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid()),
                        Type = c.Int(nullable: false, defaultValue: 0),
                    })
                .PrimaryKey(t => t.Id);
        }
        
        public override void Down()
        {
            DropTable("helpdesk.IgnoreNotificationSettings");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201705180636569_AddIgnoreNotificationSettings"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
