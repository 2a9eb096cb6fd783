namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddCategoryFolderTable : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "helpdesk.CategoryFolders",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Name = c.String(nullable: false),
                        Deleted = c.Boolean(nullable: false),
                        Order = c.Int(nullable: false, defaultValue: 0),
                        Parent_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.CategoryFolders", t => t.Parent_Id)
                .Index(t => t.Parent_Id);
            
            AddColumn("helpdesk.Categories", "Order", c => c.Int(nullable: false, defaultValue: 0));
            AddColumn("helpdesk.Categories", "CategoryFolder_Id", c => c.Guid());
            CreateIndex("helpdesk.Categories", "CategoryFolder_Id");
            AddForeignKey("helpdesk.Categories", "CategoryFolder_Id", "helpdesk.CategoryFolders", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.CategoryFolders", "Parent_Id", "helpdesk.CategoryFolders");
            DropForeignKey("helpdesk.Categories", "CategoryFolder_Id", "helpdesk.CategoryFolders");
            DropIndex("helpdesk.CategoryFolders", new[] { "Parent_Id" });
            DropIndex("helpdesk.Categories", new[] { "CategoryFolder_Id" });
            DropColumn("helpdesk.Categories", "CategoryFolder_Id");
            DropColumn("helpdesk.Categories", "Order");
            DropTable("helpdesk.CategoryFolders");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201907230935592_AddCategoryFolderTable"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddCategoryFolderTable));
    }
}
