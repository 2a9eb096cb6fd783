/*
 * Lets helpdesk.PrivateMessages hold file messages next to plain ones by adding file name, size
 * and state columns and a discriminator column that tells the row kinds apart, and makes IsRead
 * optional; Down reverses each change.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FileStreamingOnPrivateChat : DbMigration
    {
        public override void Up()
        {
            AddColumn("helpdesk.PrivateMessages", "FileName", c => c.String());
            AddColumn("helpdesk.PrivateMessages", "FileSize", c => c.Int(nullable: false));
            AddColumn("helpdesk.PrivateMessages", "State", c => c.Int(nullable: false));
            // Every row already in the table gets the default, the string "ConversationMessage"
            // produced by nameof, so old messages are classed as that type.
            AddColumn("helpdesk.PrivateMessages", "Discriminator", c => c.String(nullable: false, maxLength: 128, defaultValue: nameof(ConversationMessage)));
            AlterColumn("helpdesk.PrivateMessages", "IsRead", c => c.Boolean());
        }
        
        public override void Down()
        {
            AlterColumn("helpdesk.PrivateMessages", "IsRead", c => c.Boolean(nullable: false));
            DropColumn("helpdesk.PrivateMessages", "Discriminator");
            DropColumn("helpdesk.PrivateMessages", "State");
            DropColumn("helpdesk.PrivateMessages", "FileSize");
            DropColumn("helpdesk.PrivateMessages", "FileName");
        }
    }
}
