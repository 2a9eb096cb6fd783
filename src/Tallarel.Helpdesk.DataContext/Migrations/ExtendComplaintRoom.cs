using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
    
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class ExtendComplaintRoom : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ExtendComplaintRoom));
        
        string IMigrationMetadata.Id
        {
            get { return "202406251544272_ExtendComplaintRoom"; }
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
            AddColumn("helpdesk.Rooms", "LastEventDate", c => c.DateTime());
            AddColumn("helpdesk.Rooms", "CurrentIssue_Id", c => c.Guid());
            CreateIndex("helpdesk.Rooms", "CurrentIssue_Id");
            AddForeignKey("helpdesk.Rooms", "CurrentIssue_Id", "helpdesk.RoomEvents", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.Rooms", "CurrentIssue_Id", "helpdesk.RoomEvents");
            DropIndex("helpdesk.Rooms", new[] { "CurrentIssue_Id" });
            DropColumn("helpdesk.Rooms", "CurrentIssue_Id");
            DropColumn("helpdesk.Rooms", "LastEventDate");
        }
    }
}
