namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddIsInternalFieldToTicketCommentNotification : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddIsInternalFieldToTicketCommentNotification));
        
        string IMigrationMetadata.Id
        {
            get { return "201702171543352_AddIsInternalFieldToTicketCommentNotification"; }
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
            AddColumn("helpdesk.Notifications", "TicketCommentAddedNotification_IsInternal", c => c.Boolean());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Notifications", "TicketCommentAddedNotification_IsInternal");
        }
    }
}
