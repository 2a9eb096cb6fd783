namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class ApprovalPath : DbMigration, IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "202206011037055_ApprovalPath"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(ApprovalPath));

        public override void Up()
        {
            CreateTable(
                "helpdesk.ApprovalTemplates",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Name = c.String(nullable: false),
                        CreationKind = c.Short(nullable: false),
                        Created = c.DateTime(nullable: false),
                        Creator_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("interoperability.Users", t => t.Creator_Id, cascadeDelete: true)
                .Index(t => t.Creator_Id);
            
            CreateTable(
                "helpdesk.ApprovalTemplatePositions",
                c => new
                    {
                        ApprovalTemplateId = c.Guid(nullable: false),
                        Order = c.Int(nullable: false),
                        ApproverName = c.String(),
                        ApproverType = c.Short(),
                        User_Id = c.Int(),
                    })
                .PrimaryKey(t => new { t.ApprovalTemplateId, t.Order })
                .ForeignKey("interoperability.Users", t => t.User_Id)
                .ForeignKey("helpdesk.ApprovalTemplates", t => t.ApprovalTemplateId, cascadeDelete: true)
                .Index(t => t.ApprovalTemplateId)
                .Index(t => t.User_Id);
            
            CreateTable(
                "helpdesk.TicketApprovalPathPositions",
                c => new
                    {
                        TicketId = c.Guid(nullable: false),
                        Order = c.Int(nullable: false),
                        IsApprovedOrFinished = c.Boolean(nullable: false),
                        Result = c.Short(nullable: false),
                        ApproverName = c.String(),
                        ApproverType = c.Short(),
                        User_Id = c.Int(),
                    })
                .PrimaryKey(t => new { t.TicketId, t.Order })
                .ForeignKey("interoperability.Users", t => t.User_Id)
                .ForeignKey("helpdesk.Tickets", t => t.TicketId, cascadeDelete: true)
                .Index(t => t.TicketId)
                .Index(t => t.User_Id);
            
            CreateTable(
                "helpdesk.TicketApproverViewCondition",
                c => new
                    {
                        ViewConditionsId = c.Guid(nullable: false, name: "ViewConditions.Id"),
                        UsersId = c.Int(nullable: false, name: "Users.Id"),
                    })
                .PrimaryKey(t => new { t.ViewConditionsId, t.UsersId })
                .ForeignKey("helpdesk.ViewConditions", t => t.ViewConditionsId, cascadeDelete: true)
                .ForeignKey("interoperability.Users", t => t.UsersId, cascadeDelete: true)
                .Index(t => t.ViewConditionsId)
                .Index(t => t.UsersId);
            
            AddColumn("helpdesk.Categories", "ApprovalTemplateId", c => c.Guid());
            AddColumn("helpdesk.Tickets", "ApprovalPathType", c => c.Short());
            AddColumn("helpdesk.Tickets", "ApprovalDecisionResult", c => c.Short());
            AddColumn("helpdesk.TicketEvents", "ApproverDecisionTakenEvent_Accepted", c => c.Boolean());
            AddColumn("helpdesk.TicketEvents", "ChangedApprovalTypeEvent_NewApprovalPathType", c => c.Short());
            AddColumn("helpdesk.TicketEvents", "ChangedApprovalTypeEvent_OldApprovalPathType", c => c.Short());
            AddColumn("helpdesk.TicketEvents", "Approver_Id", c => c.Int());
            AddColumn("helpdesk.TicketEvents", "OldApprover_Id", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "ApprovalPathChangedCondition_Operator", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "ApprovalPathCondition_Operator", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "AApprovalPathConditionBase_Argument_Id", c => c.Int());
            AddColumn("helpdesk.Filters", "TicketApprovalDecisionFilter_ApprovalResultType", c => c.Short());
            AddColumn("helpdesk.ViewConditions", "ApprovalPathViewCondition_Operator", c => c.Int());
            CreateIndex("helpdesk.Categories", "ApprovalTemplateId");
            CreateIndex("helpdesk.TicketEvents", "Approver_Id");
            CreateIndex("helpdesk.TicketEvents", "OldApprover_Id");
            CreateIndex("helpdesk.AutomationConditions", "AApprovalPathConditionBase_Argument_Id", name: "IX_Argument_Id15");
            AddForeignKey("helpdesk.Categories", "ApprovalTemplateId", "helpdesk.ApprovalTemplates", "Id");
            AddForeignKey("helpdesk.TicketEvents", "Approver_Id", "interoperability.Users", "Id");
            AddForeignKey("helpdesk.TicketEvents", "OldApprover_Id", "interoperability.Users", "Id");
            AddForeignKey("helpdesk.AutomationConditions", "AApprovalPathConditionBase_Argument_Id", "interoperability.Users", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.TicketApproverViewCondition", "Users.Id", "interoperability.Users");
            DropForeignKey("helpdesk.TicketApproverViewCondition", "ViewConditions.Id", "helpdesk.ViewConditions");
            DropForeignKey("helpdesk.AutomationConditions", "AApprovalPathConditionBase_Argument_Id", "interoperability.Users");
            DropForeignKey("helpdesk.TicketEvents", "OldApprover_Id", "interoperability.Users");
            DropForeignKey("helpdesk.TicketEvents", "Approver_Id", "interoperability.Users");
            DropForeignKey("helpdesk.TicketApprovalPathPositions", "TicketId", "helpdesk.Tickets");
            DropForeignKey("helpdesk.TicketApprovalPathPositions", "User_Id", "interoperability.Users");
            DropForeignKey("helpdesk.ApprovalTemplatePositions", "ApprovalTemplateId", "helpdesk.ApprovalTemplates");
            DropForeignKey("helpdesk.ApprovalTemplatePositions", "User_Id", "interoperability.Users");
            DropForeignKey("helpdesk.ApprovalTemplates", "Creator_Id", "interoperability.Users");
            DropForeignKey("helpdesk.Categories", "ApprovalTemplateId", "helpdesk.ApprovalTemplates");
            DropIndex("helpdesk.TicketApproverViewCondition", new[] { "Users.Id" });
            DropIndex("helpdesk.TicketApproverViewCondition", new[] { "ViewConditions.Id" });
            DropIndex("helpdesk.AutomationConditions", "IX_Argument_Id15");
            DropIndex("helpdesk.TicketEvents", new[] { "OldApprover_Id" });
            DropIndex("helpdesk.TicketEvents", new[] { "Approver_Id" });
            DropIndex("helpdesk.TicketApprovalPathPositions", new[] { "User_Id" });
            DropIndex("helpdesk.TicketApprovalPathPositions", new[] { "TicketId" });
            DropIndex("helpdesk.ApprovalTemplatePositions", new[] { "User_Id" });
            DropIndex("helpdesk.ApprovalTemplatePositions", new[] { "ApprovalTemplateId" });
            DropIndex("helpdesk.ApprovalTemplates", new[] { "Creator_Id" });
            DropIndex("helpdesk.Categories", new[] { "ApprovalTemplateId" });
            DropColumn("helpdesk.ViewConditions", "ApprovalPathViewCondition_Operator");
            DropColumn("helpdesk.Filters", "TicketApprovalDecisionFilter_ApprovalResultType");
            DropColumn("helpdesk.AutomationConditions", "AApprovalPathConditionBase_Argument_Id");
            DropColumn("helpdesk.AutomationConditions", "ApprovalPathCondition_Operator");
            DropColumn("helpdesk.AutomationConditions", "ApprovalPathChangedCondition_Operator");
            DropColumn("helpdesk.TicketEvents", "OldApprover_Id");
            DropColumn("helpdesk.TicketEvents", "Approver_Id");
            DropColumn("helpdesk.TicketEvents", "ChangedApprovalTypeEvent_OldApprovalPathType");
            DropColumn("helpdesk.TicketEvents", "ChangedApprovalTypeEvent_NewApprovalPathType");
            DropColumn("helpdesk.TicketEvents", "ApproverDecisionTakenEvent_Accepted");
            DropColumn("helpdesk.Tickets", "ApprovalDecisionResult");
            DropColumn("helpdesk.Tickets", "ApprovalPathType");
            DropColumn("helpdesk.Categories", "ApprovalTemplateId");
            DropTable("helpdesk.TicketApproverViewCondition");
            DropTable("helpdesk.TicketApprovalPathPositions");
            DropTable("helpdesk.ApprovalTemplatePositions");
            DropTable("helpdesk.ApprovalTemplates");
        }
    }
}
