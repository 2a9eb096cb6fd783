namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddIconsOnApplicationsAndWebsites : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "businessview.ApplicationIcons",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        IconHash = c.String(nullable: false),
                        ContentType = c.String(),
                        Content = c.Binary(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.IconHash, unique: true, name: "IDX_Icon_Hash");
            
            AddColumn("businessview.Applications", "IconHash", c => c.String());
            AddColumn("businessview.Websites", "IconHash", c => c.String());
            AddColumn("businessview.RawApplicationActivities", "IconHash", c => c.String());
            AddColumn("businessview.RawWebsiteActivities", "IconHash", c => c.String());
        }
        
        public override void Down()
        {
            DropIndex("businessview.ApplicationIcons", "IDX_Icon_Hash");
            DropColumn("businessview.RawWebsiteActivities", "IconHash");
            DropColumn("businessview.RawApplicationActivities", "IconHash");
            DropColumn("businessview.Websites", "IconHash");
            DropColumn("businessview.Applications", "IconHash");
            DropTable("businessview.ApplicationIcons");
        }

        string IMigrationMetadata.Id
        {
            get { return "201907040812052_AddIconsOnApplicationsAndWebsites"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(AddIconsOnApplicationsAndWebsites));
    }
}
