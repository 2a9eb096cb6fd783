using System.Data.Entity.Migrations;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
    
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class FixCascadeDeleteInArticleCovers : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            DropForeignKey("helpdesk.Articles", "Cover_Id", "helpdesk.Files");
            DropForeignKey("helpdesk.Articles", "OriginalCover_Id", "helpdesk.Files");
            AddForeignKey("helpdesk.Articles", "Cover_Id", "helpdesk.Files", "Id");
            AddForeignKey("helpdesk.Articles", "OriginalCover_Id", "helpdesk.Files", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.Articles", "OriginalCover_Id", "helpdesk.Files");
            DropForeignKey("helpdesk.Articles", "Cover_Id", "helpdesk.Files");
            AddForeignKey("helpdesk.Articles", "OriginalCover_Id", "helpdesk.Files", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.Articles", "Cover_Id", "helpdesk.Files", "Id", cascadeDelete: true);
        }

        string IMigrationMetadata.Id
        {
            get { return "201701261543258_FixCascadeDeleteInArticleCovers"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(FixCascadeDeleteInArticleCovers));
    }
}
