/*
 * Keeps the existing article link on helpdesk.Files as an image link and adds a second, optional
 * link from a file to an article as an attachment; Down undoes each step in reverse order.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddingAttachmentToArticle : DbMigration
    {
        public override void Up()
        {
            // Renaming rather than dropping keeps the article each existing file already points
            // at.
            RenameColumn("helpdesk.Files", "Article_Id", "Article_Image_Id");
            AddColumn("helpdesk.Files", "Article_Attachment_Id", c => c.Guid());
            CreateIndex("helpdesk.Files", "Article_Attachment_Id");
            AddForeignKey("helpdesk.Files", "Article_Attachment_Id", "helpdesk.Articles", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.Files", "Article_Attachment_Id", "helpdesk.Articles");
            DropIndex("helpdesk.Files", new[] { "Article_Attachment_Id" });
            DropColumn("helpdesk.Files", "Article_Attachment_Id");
            RenameColumn("helpdesk.Files", "Article_Image_Id", "Article_Id");
        }
    }
}
