namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ChatRooms : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ChatRooms));
        
        public override void Up()
        {
            CreateTable(
                "helpdesk.RoomEvents",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Type = c.Int(nullable: false),
                        Message = c.String(),
                        Text = c.String(nullable: false, maxLength: 128, defaultValue: String.Empty),
                        Room_Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        NewManager_Id = c.Int(),
                        Sender_Id = c.Int(),
                        UserAdded_Id = c.Int(),
                        UserLeft_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Rooms", t => t.Room_Id, cascadeDelete: true)
                .ForeignKey("helpdesk.Users", t => t.NewManager_Id, cascadeDelete: true)
                .ForeignKey("helpdesk.Users", t => t.Sender_Id, cascadeDelete: true)
                .ForeignKey("helpdesk.Users", t => t.UserAdded_Id, cascadeDelete: true)
                .ForeignKey("helpdesk.Users", t => t.UserLeft_Id, cascadeDelete: true)
                .Index(t => t.Room_Id)
                .Index(t => t.NewManager_Id)
                .Index(t => t.Sender_Id)
                .Index(t => t.UserAdded_Id)
                .Index(t => t.UserLeft_Id);
            
            CreateTable(
                "helpdesk.Rooms",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        RoomTitle = c.String(),
                        Manager_Id = c.Int(nullable: false, defaultValue: 0),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Users", t => t.Manager_Id, cascadeDelete: true)
                .Index(t => t.Manager_Id);
            
            CreateTable(
                "helpdesk.RoomUsers",
                c => new
                    {
                        Room_Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        User_Id = c.Int(nullable: false, defaultValue: 0),
                    })
                .PrimaryKey(t => new { t.Room_Id, t.User_Id })
                .ForeignKey("helpdesk.Rooms", t => t.Room_Id, cascadeDelete: true)
                .ForeignKey("helpdesk.Users", t => t.User_Id, cascadeDelete: true)
                .Index(t => t.Room_Id)
                .Index(t => t.User_Id);
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.RoomEvents", "UserLeft_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.RoomEvents", "UserAdded_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.RoomEvents", "Sender_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.RoomEvents", "NewManager_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.RoomEvents", "Room_Id", "helpdesk.Rooms");
            DropForeignKey("helpdesk.RoomUsers", "User_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.RoomUsers", "Room_Id", "helpdesk.Rooms");
            DropForeignKey("helpdesk.Rooms", "Manager_Id", "helpdesk.Users");
            DropIndex("helpdesk.RoomUsers", new[] { "User_Id" });
            DropIndex("helpdesk.RoomUsers", new[] { "Room_Id" });
            DropIndex("helpdesk.Rooms", new[] { "Manager_Id" });
            DropIndex("helpdesk.RoomEvents", new[] { "UserLeft_Id" });
            DropIndex("helpdesk.RoomEvents", new[] { "UserAdded_Id" });
            DropIndex("helpdesk.RoomEvents", new[] { "Sender_Id" });
            DropIndex("helpdesk.RoomEvents", new[] { "NewManager_Id" });
            DropIndex("helpdesk.RoomEvents", new[] { "Room_Id" });
            DropTable("helpdesk.RoomUsers");
            DropTable("helpdesk.Rooms");
            DropTable("helpdesk.RoomEvents");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201602040815301_ChatRooms"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
