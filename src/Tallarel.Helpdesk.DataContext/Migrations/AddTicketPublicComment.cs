/*
 * Creates two link tables that pair automation actions with articles and with files, each keyed by
 * both GUIDs, and gives Files an optional reference to another file. Up builds the tables and the
 * Files column with their keys and indexes, and Down removes the same objects in reverse,
 * constraints first.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddTicketPublicComment : DbMigration {
        public override void Up() {
            // The composite key allows each action and article pair only once, and cascade delete
            // removes the link row when either the action or the article is deleted.
            CreateTable(
                "helpdesk.AutomationActionArticles",
                t => new {
                    AutomationAction_Id = t.Guid(nullable: false),
                    Article_Id = t.Guid(nullable: false),
                })
                .PrimaryKey(t => new { t.AutomationAction_Id, t.Article_Id })
                .ForeignKey("helpdesk.AutomationActions", t => t.AutomationAction_Id, cascadeDelete: true)
                .ForeignKey("helpdesk.Articles", t => t.Article_Id, cascadeDelete: true)
                .Index(t => t.AutomationAction_Id)
                .Index(t => t.Article_Id);
            
            // Same shape as the article link table, with File_Id pointing at helpdesk.Files
            // instead.
            CreateTable(
                "helpdesk.AutomationActionFiles",
                t => new {
                    AutomationAction_Id = t.Guid(nullable: false),
                    File_Id = t.Guid(nullable: false),
                })
                .PrimaryKey(t => new { t.AutomationAction_Id, t.File_Id })
                .ForeignKey("helpdesk.AutomationActions", t => t.AutomationAction_Id, cascadeDelete: true)
                .ForeignKey("helpdesk.Files", t => t.File_Id, cascadeDelete: true)
                .Index(t => t.AutomationAction_Id)
                .Index(t => t.File_Id);
            
            // The column is nullable, so existing file rows get null here and need no default
            // value.
            AddColumn("helpdesk.Files", "TargetFileId", c => c.Guid());
            CreateIndex("helpdesk.Files", "TargetFileId");
            // This is a self-reference with cascade delete, so deleting a file also deletes every
            // file whose TargetFileId points to it.
            AddForeignKey("helpdesk.Files", "TargetFileId", "helpdesk.Files", "Id", cascadeDelete: true);
        }
        
        public override void Down() {
            // Foreign keys are dropped first so that the indexes, the column and the tables below
            // are no longer referenced by any constraint when they are dropped.
            DropForeignKey("helpdesk.AutomationActionFiles", "File_Id", "helpdesk.Files");
            DropForeignKey("helpdesk.AutomationActionFiles", "AutomationAction_Id", "helpdesk.AutomationActions");
            DropForeignKey("helpdesk.AutomationActionArticles", "Article_Id", "helpdesk.Articles");
            DropForeignKey("helpdesk.AutomationActionArticles", "AutomationAction_Id", "helpdesk.AutomationActions");
            DropForeignKey("helpdesk.Files", "TargetFileId", "helpdesk.Files");
            DropIndex("helpdesk.AutomationActionFiles", new[] { "File_Id" });
            DropIndex("helpdesk.AutomationActionFiles", new[] { "AutomationAction_Id" });
            DropIndex("helpdesk.AutomationActionArticles", new[] { "Article_Id" });
            DropIndex("helpdesk.AutomationActionArticles", new[] { "AutomationAction_Id" });
            DropIndex("helpdesk.Files", new[] { "TargetFileId" });
            DropColumn("helpdesk.Files", "TargetFileId");
            DropTable("helpdesk.AutomationActionFiles");
            DropTable("helpdesk.AutomationActionArticles");
        }
    }
}
