namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddMergedFieldToUser : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("helpdesk.Users", "Merged", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Users", "Merged");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201905131047048_AddMergedFieldToUser"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddMergedFieldToUser));
    }
}
