namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddIsImportedFromActiveDirectoryToUser : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201605301053594_AddIsImportedFromActiveDirectoryToUser"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(AddIsImportedFromActiveDirectoryToUser));
        
        public override void Up()
        {
            this.AddColumn("helpdesk.Users", "IsImportedFromActiveDirectory", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            this.DropColumn("helpdesk.Users", "IsImportedFromActiveDirectory");
        }
    }
}
