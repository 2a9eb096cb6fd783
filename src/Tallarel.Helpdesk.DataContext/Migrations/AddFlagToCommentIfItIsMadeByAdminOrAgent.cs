namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddFlagToCommentIfItIsMadeByAdminOrAgent : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddFlagToCommentIfItIsMadeByAdminOrAgent));

        private const string SetDefaultAdminOrAgentFlag = @"
            UPDATE helpdesk.""TicketEvents""
            SET ""TicketCommentAddedEvent_ByAdminOrAgent"" = false
            WHERE ""Discriminator"" = 'TicketCommentAddedEvent';";

        private const string SetAdminOrAgentFlag = @"
            UPDATE helpdesk.""TicketEvents""
            SET ""TicketCommentAddedEvent_ByAdminOrAgent"" = true
            WHERE ""Discriminator"" = 'TicketCommentAddedEvent'
            AND EXISTS (
            SELECT ""Id"" FROM helpdesk.""Users"" 
            Where ""UserRole"" > 0
            AND ""Id"" = ""User_Id"" );";

        public override void Up()
        {
            AddColumn("helpdesk.TicketEvents", "TicketCommentAddedEvent_ByAdminOrAgent", c => c.Boolean());
            Sql(SetDefaultAdminOrAgentFlag);
            Sql(SetAdminOrAgentFlag);
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.TicketEvents", "TicketCommentAddedEvent_ByAdminOrAgent");
        }

        string IMigrationMetadata.Id
        {
            get { return "201711151034503_AddFlagToCommentIfItIsMadeByAdminOrAgent"; }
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
