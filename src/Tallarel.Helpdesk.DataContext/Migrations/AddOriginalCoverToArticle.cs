/*
 * Adds an OriginalCover_Id reference from Articles to Files, indexes it and fills it from each
 * article's current Cover_Id; downgrade removes the key, index and column in the reverse order.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddOriginalCoverToArticle : DbMigration
    {
        public override void Up()
        {
            // A nullable Guid column, as the cover is: an article without a cover has no original either.
            AddColumn("helpdesk.Articles", "OriginalCover_Id", c => c.Guid());
            CreateIndex("helpdesk.Articles", "OriginalCover_Id");
            // With cascadeDelete, deleting a file also deletes every article whose original cover
            // points to it.
            AddForeignKey("helpdesk.Articles", "OriginalCover_Id", "helpdesk.Files", "Id", cascadeDelete: true);
            // Runs after the foreign key is added, so each copied Cover_Id is checked against
            // Files; an article with no cover gets null.
            Sql(@"UPDATE helpdesk.""Articles"" SET ""OriginalCover_Id"" = ""Cover_Id""");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.Articles", "OriginalCover_Id", "helpdesk.Files");
            DropIndex("helpdesk.Articles", new[] { "OriginalCover_Id" });
            DropColumn("helpdesk.Articles", "OriginalCover_Id");
        }
    }
}
