/*
 * Makes CategoryPatternId optional on ApplicationPatterns and WebsitePatterns, so a pattern row
 * can exist without a category pattern. Each direction drops the foreign key and the index, alters
 * the column, and then recreates the index and the key, because the column cannot be altered while
 * they depend on it.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ApplicationWebsitePatternsOptionalColumns : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("businessview.ApplicationPatterns", "CategoryPatternId", "businessview.CategoryPatterns");
            DropForeignKey("businessview.WebsitePatterns", "CategoryPatternId", "businessview.CategoryPatterns");
            DropIndex("businessview.ApplicationPatterns", new[] { "CategoryPatternId" });
            DropIndex("businessview.WebsitePatterns", new[] { "CategoryPatternId" });
            AlterColumn("businessview.ApplicationPatterns", "CategoryPatternId", c => c.Guid());
            AlterColumn("businessview.WebsitePatterns", "CategoryPatternId", c => c.Guid());
            CreateIndex("businessview.ApplicationPatterns", "CategoryPatternId");
            CreateIndex("businessview.WebsitePatterns", "CategoryPatternId");
            // The recreated keys have no cascade delete, so the database now rejects deleting a
            // category pattern that rows still reference, instead of removing those rows.
            AddForeignKey("businessview.ApplicationPatterns", "CategoryPatternId", "businessview.CategoryPatterns", "Id");
            AddForeignKey("businessview.WebsitePatterns", "CategoryPatternId", "businessview.CategoryPatterns", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("businessview.WebsitePatterns", "CategoryPatternId", "businessview.CategoryPatterns");
            DropForeignKey("businessview.ApplicationPatterns", "CategoryPatternId", "businessview.CategoryPatterns");
            DropIndex("businessview.WebsitePatterns", new[] { "CategoryPatternId" });
            DropIndex("businessview.ApplicationPatterns", new[] { "CategoryPatternId" });
            // Making the column required again fails if any row holds a null CategoryPatternId, so
            // such rows must be assigned or removed before Down runs.
            AlterColumn("businessview.WebsitePatterns", "CategoryPatternId", c => c.Guid(nullable: false));
            AlterColumn("businessview.ApplicationPatterns", "CategoryPatternId", c => c.Guid(nullable: false));
            CreateIndex("businessview.WebsitePatterns", "CategoryPatternId");
            CreateIndex("businessview.ApplicationPatterns", "CategoryPatternId");
            // Cascade delete is restored, matching the keys that
            // AddedTableForApplicationWebsiteCattegoryPatterns created.
            AddForeignKey("businessview.WebsitePatterns", "CategoryPatternId", "businessview.CategoryPatterns", "Id", cascadeDelete: true);
            AddForeignKey("businessview.ApplicationPatterns", "CategoryPatternId", "businessview.CategoryPatterns", "Id", cascadeDelete: true);
        }
    }
}
