using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
    
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class AttachmentsInChatMessages : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AttachmentsInChatMessages));
        
        string IMigrationMetadata.Id
        {
            get { return "202404051059119_AttachmentsInChatMessages"; }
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
            this.CreateTable("helpdesk.FileDatas",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Data = c.Binary(),
                    })
                .PrimaryKey(t => t.Id);
            
            this.AddColumn("helpdesk.Files", "Order", c => c.Short(nullable: false, defaultValue: (short)0));
            this.AddColumn("helpdesk.Files", "PrivateMessage_Id", c => c.Guid());
            this.AddColumn("helpdesk.Files", "RoomMessage_Id", c => c.Guid());
            this.AddColumn("helpdesk.RoomEvents", "HasAttachments", c => c.Boolean());
            this.AddColumn("helpdesk.PrivateMessages", "HasAttachments", c => c.Boolean());
            CreateIndex("helpdesk.Files", "PrivateMessage_Id");
            CreateIndex("helpdesk.Files", "RoomMessage_Id");
            AddForeignKey("helpdesk.Files", "PrivateMessage_Id", "helpdesk.PrivateMessages", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.Files", "RoomMessage_Id", "helpdesk.RoomEvents", "Id", cascadeDelete: true);
            // Move binary data to a separate table
            Sql("INSERT INTO helpdesk.\"FileDatas\" (\"Id\", \"Data\") SELECT \"Id\", \"Content_Data\" FROM helpdesk.\"Files\"");
            AddForeignKey("helpdesk.Files", "Id", "helpdesk.FileDatas", "Id", cascadeDelete: true);
            DropColumn("helpdesk.Files", "Content_Data");
        }
        
        public override void Down()
        {
            AddColumn("helpdesk.Files", "Content_Data", c => c.Binary());
            // Restore data into Files table
            Sql("UPDATE helpdesk.\"Files\" SET \"Content_Data\" = \"FileDatas\".\"Data\" FROM helpdesk.\"FileDatas\" WHERE \"Files\".\"Id\" = \"FileDatas\".\"Id\"");
            DropForeignKey("helpdesk.Files", "RoomMessage_Id", "helpdesk.RoomEvents");
            DropForeignKey("helpdesk.Files", "PrivateMessage_Id", "helpdesk.PrivateMessages");
            DropForeignKey("helpdesk.Files", "Id", "helpdesk.FileDatas");
            DropIndex("helpdesk.Files", new[] { "RoomMessage_Id" });
            DropIndex("helpdesk.Files", new[] { "PrivateMessage_Id" });
            DropColumn("helpdesk.PrivateMessages", "HasAttachments");
            DropColumn("helpdesk.RoomEvents", "HasAttachments");
            DropColumn("helpdesk.Files", "RoomMessage_Id");
            DropColumn("helpdesk.Files", "PrivateMessage_Id");
            DropColumn("helpdesk.Files", "Order");
            DropTable("helpdesk.FileDatas");
        }
    }
}
