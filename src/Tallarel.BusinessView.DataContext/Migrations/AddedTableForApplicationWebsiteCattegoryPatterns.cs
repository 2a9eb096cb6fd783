/*
 * Creates three tables in the businessview schema: CategoryPatterns, plus ApplicationPatterns and
 * WebsitePatterns, whose rows each point to one category pattern through a required
 * CategoryPatternId with cascade delete. Up builds each table with its keys and indexes. Down
 * removes the constraints and indexes before the tables, undoing every object Up creates.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddedTableForApplicationWebsiteCattegoryPatterns : DbMigration
    {
        public override void Up()
        {
            // The three-column lookup index is not unique, so two rows may share the same file
            // name, product and company. The database generates Id.
            CreateTable(
                "businessview.ApplicationPatterns",
                c => new
                    {
                        Id = c.Guid(nullable: false, identity: true),
                        OriginalFileName = c.String(nullable: false, maxLength: 255),
                        ProductName = c.String(nullable: false, maxLength: 255),
                        Company = c.String(nullable: false, maxLength: 255),
                        CategoryPatternId = c.Guid(nullable: false),
                        DefaultProductivityLevel = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("businessview.CategoryPatterns", t => t.CategoryPatternId, cascadeDelete: true)
                .Index(t => new { t.OriginalFileName, t.ProductName, t.Company }, name: "IDX_ApplicationPattern_OriginalFileName_ProductName_Company")
                .Index(t => t.CategoryPatternId);
            
            // Unlike the other two tables, the database does not generate Id here, so inserts must
            // supply it. Name is unique, and CategoryId is nullable with no foreign key.
            CreateTable(
                "businessview.CategoryPatterns",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Name = c.String(nullable: false, maxLength: 255),
                        CategoryId = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.Name, unique: true);
            
            // Same shape as ApplicationPatterns but matched by host. The host index is not unique
            // either, and deleting a category pattern also deletes its website rows.
            CreateTable(
                "businessview.WebsitePatterns",
                c => new
                    {
                        Id = c.Guid(nullable: false, identity: true),
                        Host = c.String(nullable: false, maxLength: 255),
                        CategoryPatternId = c.Guid(nullable: false),
                        DefaultProductivityLevel = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("businessview.CategoryPatterns", t => t.CategoryPatternId, cascadeDelete: true)
                .Index(t => t.Host, name: "IDX_WebSitePattern_Host")
                .Index(t => t.CategoryPatternId);
            
        }
        
        public override void Down()
        {
            // Foreign keys go first so that nothing still references CategoryPatterns when the
            // tables are dropped. Index drops given a column array resolve to default index names,
            // while the named indexes must be dropped by the exact names Up gave them.
            DropForeignKey("businessview.WebsitePatterns", "CategoryPatternId", "businessview.CategoryPatterns");
            DropForeignKey("businessview.ApplicationPatterns", "CategoryPatternId", "businessview.CategoryPatterns");
            DropIndex("businessview.WebsitePatterns", new[] { "CategoryPatternId" });
            DropIndex("businessview.WebsitePatterns", "IDX_WebSitePattern_Host");
            DropIndex("businessview.CategoryPatterns", new[] { "Name" });
            DropIndex("businessview.ApplicationPatterns", new[] { "CategoryPatternId" });
            DropIndex("businessview.ApplicationPatterns", "IDX_ApplicationPattern_OriginalFileName_ProductName_Company");
            DropTable("businessview.WebsitePatterns");
            DropTable("businessview.CategoryPatterns");
            DropTable("businessview.ApplicationPatterns");
        }
    }
}
