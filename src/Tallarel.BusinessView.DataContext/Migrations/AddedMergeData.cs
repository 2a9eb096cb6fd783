using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
namespace Tallarel.BusinessView.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddedMergeData : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddedMergeData));

        public override void Up()
        {
            CreateTable(
                "businessview.UserUserMerged",
                c => new
                    {
                        User_Id = c.Int(nullable: false),
                        UserMerged_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.User_Id, t.UserMerged_Id })
                .Index(t => t.User_Id);
            AddForeignKey("businessview.UserUserMerged", "User_Id", "businessview.Users", "Id", cascadeDelete: true);
            
            AddColumn("businessview.Users", "Merged", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropForeignKey("businessview.UserUserMerged", "User_Id", "businessview.Users");
            DropIndex("businessview.UserUserMerged", new[] { "User_Id" });
            DropColumn("businessview.Users", "Merged");
            DropTable("businessview.UserUserMerged");
        }

        string IMigrationMetadata.Id
        {
            get { return "201907191134318_AddedMergeData"; }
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
