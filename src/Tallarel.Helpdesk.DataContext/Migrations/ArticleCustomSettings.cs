using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ArticleCustomSettings : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ArticleCustomSettings));

        string IMigrationMetadata.Id
        {
            get { return "201702071008467_ArticleCustomSettings"; }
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
            AddColumn("helpdesk.Articles", "CustomSettings", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Articles", "CustomSettings");
        }
    }
}
