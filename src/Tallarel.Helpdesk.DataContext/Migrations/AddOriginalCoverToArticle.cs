namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddOriginalCoverToArticle : DbMigration
    {
        public override void Up()
        {
            // A non-nullable Guid column, so every article must reference a file.
            AddColumn("helpdesk.Articles", "OriginalCover_Id", c => c.Guid(nullable: false));
            CreateIndex("helpdesk.Articles", "OriginalCover_Id");
            // cascadeDelete means deleting the referenced file also deletes the article.
            AddForeignKey("helpdesk.Articles", "OriginalCover_Id", "helpdesk.Files", "Id", cascadeDelete: true);
            // Copies each article's current cover so the original starts out equal to it.
            Sql(@"UPDATE helpdesk.""Articles"" SET ""OriginalCover_Id"" = ""Cover_Id""");
        }
        
        public override void Down()
        {
            // The key and index are removed before the column they depend on.
            DropForeignKey("helpdesk.Articles", "OriginalCover_Id", "helpdesk.Files");
            DropIndex("helpdesk.Articles", new[] { "OriginalCover_Id" });
            DropColumn("helpdesk.Articles", "OriginalCover_Id");
        }
    }
}
