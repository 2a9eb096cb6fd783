namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class ThumbnailPhotoHash : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ThumbnailPhotoHash));
        
        string IMigrationMetadata.Id
        {
            get { return "202407181540418_ThumbnailPhotoHash"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AddColumn("helpdesk.RoomEvents", "ResolvedBy_Id", c => c.Guid());
            CreateIndex("helpdesk.RoomEvents", "ResolvedBy_Id");
            AddForeignKey("helpdesk.RoomEvents", "ResolvedBy_Id", "helpdesk.RoomEvents", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.RoomEvents", "ResolvedBy_Id", "helpdesk.RoomEvents");
            DropIndex("helpdesk.RoomEvents", new[] {"ResolvedBy_Id"});
            DropColumn("helpdesk.RoomEvents", "ResolvedBy_Id");
        }
    }
}
