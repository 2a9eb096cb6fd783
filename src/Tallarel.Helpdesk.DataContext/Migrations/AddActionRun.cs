namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddActionRun : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddActionRun));
        
        public override void Up()
        {
            CreateTable(
                "helpdesk.ActionRuns",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Success = c.Boolean(nullable: false),
                        Duration = c.Int(nullable: false),
                        Action_Id = c.Guid(),
                        TicketEvent_Id = c.Guid(),
                        AutomationRun_Id = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Actions", t => t.Action_Id)
                .ForeignKey("helpdesk.TicketEvents", t => t.TicketEvent_Id)
                .ForeignKey("helpdesk.AutomationRuns", t => t.AutomationRun_Id, cascadeDelete: true)
                .Index(t => t.Action_Id)
                .Index(t => t.TicketEvent_Id)
                .Index(t => t.AutomationRun_Id);
            
            AddColumn("helpdesk.AutomationRuns", "AutomationSubject", c => c.String());
            AddColumn("helpdesk.TicketEvents", "AutomationRun_Id", c => c.Guid());
            CreateIndex("helpdesk.TicketEvents", "AutomationRun_Id");
            AddForeignKey("helpdesk.TicketEvents", "AutomationRun_Id", "helpdesk.AutomationRuns", "Id");
            DropColumn("helpdesk.TicketEvents", "TicketAutomationRunEvent_AutomationId");
            DropColumn("helpdesk.TicketEvents", "TicketAutomationRunEvent_AutomationSubject");
            DropColumn("helpdesk.TicketEvents", "TicketAutomationRunEvent_SucceededActionEventIdsInDB");
            DropColumn("helpdesk.TicketEvents", "TicketAutomationRunEvent_FailedActionEventIdsInDB");
        }
        
        public override void Down()
        {
            AddColumn("helpdesk.TicketEvents", "TicketAutomationRunEvent_FailedActionEventIdsInDB", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketAutomationRunEvent_SucceededActionEventIdsInDB", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketAutomationRunEvent_AutomationSubject", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketAutomationRunEvent_AutomationId", c => c.Guid());
            DropForeignKey("helpdesk.ActionRuns", "AutomationRun_Id", "helpdesk.AutomationRuns");
            DropForeignKey("helpdesk.ActionRuns", "TicketEvent_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.TicketEvents", "AutomationRun_Id", "helpdesk.AutomationRuns");
            DropForeignKey("helpdesk.ActionRuns", "Action_Id", "helpdesk.Actions");
            DropIndex("helpdesk.TicketEvents", new[] { "AutomationRun_Id" });
            DropIndex("helpdesk.ActionRuns", new[] { "AutomationRun_Id" });
            DropIndex("helpdesk.ActionRuns", new[] { "TicketEvent_Id" });
            DropIndex("helpdesk.ActionRuns", new[] { "Action_Id" });
            DropColumn("helpdesk.TicketEvents", "AutomationRun_Id");
            DropColumn("helpdesk.AutomationRuns", "AutomationSubject");
            DropTable("helpdesk.ActionRuns");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201602031448286_AddActionRun"; }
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
