namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddUserFilterSetingsColumn : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddUserFilterSetingsColumn));
        
        public override void Up()
        {
            AddColumn("helpdesk.Users", "FilterSettings", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Users", "FilterSettings");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201704260645380_AddUserFilterSetingsColumn"; }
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
