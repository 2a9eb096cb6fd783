/*
 * Creates the helpdesk.ConversationStatus table, whose rows hold a last message, its time, an
 * unread count and an optional type, each linked to a user, a second user as interlocutor and a
 * room; Down removes it.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class LastConversations : DbMigration
    {
        public override void Up()
        {
            // LastMessage holds at most 128 characters; the three links are nullable Guid columns,
            // so a row may lack any of them, and each gets its own index.
            CreateTable(
                "helpdesk.ConversationStatus",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        LastMessageDateTime = c.DateTime(nullable: false),
                        LastMessage = c.String(nullable: false, maxLength: 128, defaultValue: string.Empty),
                        UnreadMessages = c.Int(nullable: false, defaultValue: 0),
                        Type = c.Int(),
                        User_Id = c.Guid(),
                        Interlocutor_Id = c.Guid(),
                        Room_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Users", t => t.User_Id)
                .ForeignKey("helpdesk.Users", t => t.Interlocutor_Id)
                .ForeignKey("helpdesk.Rooms", t => t.Room_Id)
                .Index(t => t.User_Id)
                .Index(t => t.Interlocutor_Id)
                .Index(t => t.Room_Id);
            
        }
        
        public override void Down()
        {
            // Down works in the reverse of creation: the three foreign keys, then their indexes,
            // then the table.
            DropForeignKey("helpdesk.ConversationStatus", "Room_Id", "helpdesk.Rooms");
            DropForeignKey("helpdesk.ConversationStatus", "Interlocutor_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.ConversationStatus", "User_Id", "helpdesk.Users");
            DropIndex("helpdesk.ConversationStatus", new[] { "Room_Id" });
            DropIndex("helpdesk.ConversationStatus", new[] { "Interlocutor_Id" });
            DropIndex("helpdesk.ConversationStatus", new[] { "User_Id" });
            DropTable("helpdesk.ConversationStatus");
        }
    }
}
