namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddedDescriptionsToApplications : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddedDescriptionsToApplications));

        string IMigrationMetadata.Id
        {
            get { return "201906181227444_AddedDescriptionsToApplications"; }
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
            CreateTable(
                "businessview.ApplicationDescriptions",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        ApplicationId = c.Int(nullable: false),
                        Description = c.String(),
                        AddedDateTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("businessview.Applications", t => t.ApplicationId, cascadeDelete: true)
                .Index(t => t.ApplicationId);
            
        }
        
        public override void Down()
        {
            DropForeignKey("businessview.ApplicationDescriptions", "ApplicationId", "businessview.Applications");
            DropIndex("businessview.ApplicationDescriptions", new[] { "ApplicationId" });
            DropTable("businessview.ApplicationDescriptions");
        }
    }
}
