/*
 * Reshapes room events: Up adds a many-to-many join between room events and users, gives each
 * event a creation date and a title, and removes its Type column; Down undoes each of these steps.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ChatRoomEvents : DbMigration
    {
        public override void Up()
        {
            // The composite primary key lets each (event, user) pair appear once, and cascade
            // delete removes a pair when either its room event or its user is deleted.
            CreateTable(
                "helpdesk.MessageEventUsers",
                c => new
                    {
                        MessageEvent_Id = c.Guid(nullable: false, defaultValue: new Guid("00000000-0000-0000-0000-000000000000")),
                        User_Id = c.Int(nullable: false, defaultValue: 0),
                    })
                .PrimaryKey(t => new { t.MessageEvent_Id, t.User_Id })
                .ForeignKey("helpdesk.RoomEvents", t => t.MessageEvent_Id, cascadeDelete: true)
                .ForeignKey("helpdesk.Users", t => t.User_Id, cascadeDelete: true)
                .Index(t => t.MessageEvent_Id)
                .Index(t => t.User_Id);
            
            AddColumn("helpdesk.RoomEvents", "CreationDate", c => c.DateTime(nullable: false));
            AddColumn("helpdesk.RoomEvents", "Title", c => c.String());
            DropColumn("helpdesk.RoomEvents", "Type");
        }
        
        public override void Down()
        {
            // Type is added back first, as a non-nullable int column, before the rest of Up is
            // unwound.
            AddColumn("helpdesk.RoomEvents", "Type", c => c.Int(nullable: false));
            // Both foreign keys are dropped before their indexes and the join table, the reverse
            // of the order in which Up created them.
            DropForeignKey("helpdesk.MessageEventUsers", "User_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.MessageEventUsers", "MessageEvent_Id", "helpdesk.RoomEvents");
            DropIndex("helpdesk.MessageEventUsers", new[] { "User_Id" });
            DropIndex("helpdesk.MessageEventUsers", new[] { "MessageEvent_Id" });
            DropColumn("helpdesk.RoomEvents", "Title");
            DropColumn("helpdesk.RoomEvents", "CreationDate");
            DropTable("helpdesk.MessageEventUsers");
        }
    }
}
