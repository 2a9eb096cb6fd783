namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class TicketEmailNotificationChanges : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "helpdesk.TicketAutomationActionErrors",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        ErrorCode = c.Int(nullable: false),
                        RuleMatchings = c.Int(nullable: false),
                        AdditionalInfo = c.String(),
                        TicketAutomationActionFailed_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.TicketEvents", t => t.TicketAutomationActionFailed_Id)
                .Index(t => t.TicketAutomationActionFailed_Id);
            
            AddColumn("helpdesk.AutomationActions", "ToRequester", c => c.Boolean(nullable: false, defaultValue: true));
            AddColumn("helpdesk.AutomationActions", "ToAssignee", c => c.Boolean(nullable: false, defaultValue: true));
            AddColumn("helpdesk.AutomationActions", "UserIdsInDB", c => c.String());
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.TicketAutomationActionErrors", "TicketAutomationActionFailed_Id", "helpdesk.TicketEvents");
            DropIndex("helpdesk.TicketAutomationActionErrors", new[] { "TicketAutomationActionFailed_Id" });
            DropColumn("helpdesk.AutomationActions", "UserIdsInDB");
            DropColumn("helpdesk.AutomationActions", "ToAssignee");
            DropColumn("helpdesk.AutomationActions", "ToRequester");
            DropTable("helpdesk.TicketAutomationActionErrors");
        }
    }
}
