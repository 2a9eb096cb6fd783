/*
 * Adds a labels table and lets each category optionally point at one label; Up builds the table
 * before the link column, and Down removes the link before the table.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CategoryLabels : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "helpdesk.Labels",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid("00000000-0000-0000-0000-000000000000")),
                        Name = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // The column is nullable, so existing categories are left with no label.
            AddColumn("helpdesk.Categories", "Label_Id", c => c.Guid());
            CreateIndex("helpdesk.Categories", "Label_Id");
            AddForeignKey("helpdesk.Categories", "Label_Id", "helpdesk.Labels", "Id");
        }
        
        public override void Down()
        {
            // The foreign key goes first because the table it references cannot be dropped while
            // the key still points at it.
            DropForeignKey("helpdesk.Categories", "Label_Id", "helpdesk.Labels");
            DropIndex("helpdesk.Categories", new[] { "Label_Id" });
            DropColumn("helpdesk.Categories", "Label_Id");
            DropTable("helpdesk.Labels");
        }
    }
}
