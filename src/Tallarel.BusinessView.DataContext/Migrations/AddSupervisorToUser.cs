namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddSupervisorToUser : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddSupervisorToUser));
        
        string IMigrationMetadata.Id
        {
            get { return "201810051019466_AddSupervisorToUser"; }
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
            AddColumn("businessview.Users", "IdUserSupervisor", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("businessview.Users", "IdUserSupervisor");
        }
    }
}
