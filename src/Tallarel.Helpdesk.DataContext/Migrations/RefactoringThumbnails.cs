/*
 * Replaces the thumbnails key: Up renames FileId to Id and makes that non-nullable Guid the only
 * primary key, while Down renames it back and restores the composite key of FileId, Width and
 * Height.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RefactoringThumbnails : DbMigration
    {
        public override void Up()
        {
            RenameColumn("helpdesk.Thumbnails", "FileId", "Id");
            DropPrimaryKey("helpdesk.Thumbnails");
            AlterColumn("helpdesk.Thumbnails", "Id", c => c.Guid(nullable: false));
            AddPrimaryKey("helpdesk.Thumbnails", "Id");
        }
        
        public override void Down()
        {
            RenameColumn("helpdesk.Thumbnails", "Id", "FileId");
            DropPrimaryKey("helpdesk.Thumbnails");
            AddPrimaryKey("helpdesk.Thumbnails", new [] { "FileId", "Width", "Height" });
        }
    }
}
