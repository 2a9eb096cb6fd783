namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Linq;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddFieldsToLastConversationsAndPrivateMessages : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201605100605000_AddFieldsToLastConversationsAndPrivateMessages"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(AddFieldsToLastConversationsAndPrivateMessages));
        
        public override void Up()
        {
            this.AddColumn("helpdesk.ConversationStatus", "Title", c => c.String());
            this.AddColumn("helpdesk.ConversationStatus", "MembersSerialized", c => c.String());
            this.AddColumn("helpdesk.PrivateMessages", "FileStreamId", c => c.Guid());
            
            // update Room conversation status Title and MembersSerialized columns
            // get the room title from Rooms tabel 
            // get the members from the room users table  
            this.Sql(@"
            UPDATE ""helpdesk"".""ConversationStatus"" cs 
            SET 
                ""MembersSerialized"" = (
                SELECT
                    array_to_string(
                           ARRAY(
                            SELECT DISTINCT u.""User_Id"" FROM ""helpdesk"".""RoomUsers"" u
                            JOIN ""helpdesk"".""ConversationStatus"" s ON u.""Room_Id"" = s.""Room_Id""
                            WHERE s.""Room_Id"" = cs.""Room_Id""
                        )
                    , ','
                    ) AS members
                ),
                ""Title"" = (SELECT r.""Title"" FROM ""helpdesk"".""Rooms"" r WHERE r.""Id"" = cs.""Room_Id"")
            WHERE 
            cs.""Discriminator"" = 'RoomConversationStatus' 
                AND cs.""Title"" IS NULL;
            ");

            // update remaining rooms without any members to be an empty string the property is not nullable
            this.Sql(@"
                UPDATE ""helpdesk"".""ConversationStatus""
                SET
                    ""MembersSerialized"" = ''
                WHERE 
                    ""Discriminator"" = 'RoomConversationStatus'
                    AND ""MembersSerialized"" IS NULL
            ");
        }
        
        public override void Down()
        {
            this.DropColumn("helpdesk.PrivateMessages", "FileStreamId");
            this.DropColumn("helpdesk.ConversationStatus", "MembersSerialized");
            this.DropColumn("helpdesk.ConversationStatus", "Title");
        }
    }
}
