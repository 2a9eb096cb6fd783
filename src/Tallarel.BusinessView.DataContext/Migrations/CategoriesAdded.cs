/*
 * Introduces a Categories table and turns the CategoryId columns of Applications and Websites into
 * nullable Guid foreign keys to it. Down undoes each step in reverse order, so the keys and
 * indexes go before the columns and table they rest on.
 */
using System;
using System.Data.Entity.Migrations;
namespace Tallarel.BusinessView.DataContext.Migrations
{
    public partial class CategoriesAdded : DbMigration
    {
        public override void Up()
        {
            // Id is generated by the database (identity on a Guid), and the unique index on Name
            // rejects two categories with the same name.
            CreateTable(
                "businessview.Categories",
                c => new
                    {
                        Id = c.Guid(nullable: false, identity: true),
                        Name = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.Name, unique: true);
            
            // The columns are dropped and re-added rather than altered, so existing CategoryId
            // values are discarded and every row starts with null.
            DropColumn("businessview.Applications", "CategoryId");
            DropColumn("businessview.Websites", "CategoryId");
            AddColumn("businessview.Applications", "CategoryId", c => c.Guid());
            AddColumn("businessview.Websites", "CategoryId", c => c.Guid());
            CreateIndex("businessview.Applications", "CategoryId", name: "IDX_Application_CategoryId");
            CreateIndex("businessview.Websites", "CategoryId", name: "IDX_WebSite_CategoryId");
            // The foreign keys come last, after both the Categories table and the indexed columns
            // exist.
            AddForeignKey("businessview.Applications", "CategoryId", "businessview.Categories", "Id");
            AddForeignKey("businessview.Websites", "CategoryId", "businessview.Categories", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("businessview.Websites", "CategoryId", "businessview.Categories");
            DropForeignKey("businessview.Applications", "CategoryId", "businessview.Categories");
            DropIndex("businessview.Websites", "IDX_WebSite_CategoryId");
            DropIndex("businessview.Categories", new[] { "Name" });
            DropIndex("businessview.Applications", "IDX_Application_CategoryId");
            DropColumn("businessview.Websites", "CategoryId");
            DropColumn("businessview.Applications", "CategoryId");
            AddColumn("businessview.Websites", "CategoryId", c => c.Int(nullable: false));
            AddColumn("businessview.Applications", "CategoryId", c => c.Int(nullable: false));
            DropTable("businessview.Categories");
        }
    }
}
