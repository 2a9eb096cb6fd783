namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddUserGroupsViewConditions : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddUserGroupsViewConditions));

        public override void Up()
        {
            CreateTable(
                "helpdesk.TicketAssigneeGroupViewCondition",
                c => new
                    {
                        ViewConditionsId = c.Guid(nullable: false, name: "ViewConditions.Id"),
                        UserGroupsId = c.Int(nullable: false, name: "UserGroups.Id"),
                    })
                .PrimaryKey(t => new { t.ViewConditionsId, t.UserGroupsId })
                .ForeignKey("helpdesk.ViewConditions", t => t.ViewConditionsId, cascadeDelete: true)
                .ForeignKey("helpdesk.UserGroups", t => t.UserGroupsId, cascadeDelete: true)
                .Index(t => t.ViewConditionsId)
                .Index(t => t.UserGroupsId);
            
            CreateTable(
                "helpdesk.TicketRequesterGroupViewCondition",
                c => new
                    {
                        ViewConditionsId = c.Guid(nullable: false, name: "ViewConditions.Id"),
                        UserGroupsId = c.Int(nullable: false, name: "UserGroups.Id"),
                    })
                .PrimaryKey(t => new { t.ViewConditionsId, t.UserGroupsId })
                .ForeignKey("helpdesk.ViewConditions", t => t.ViewConditionsId, cascadeDelete: true)
                .ForeignKey("helpdesk.UserGroups", t => t.UserGroupsId, cascadeDelete: true)
                .Index(t => t.ViewConditionsId)
                .Index(t => t.UserGroupsId);
            
            AddColumn("helpdesk.ViewConditions", "TicketAssigneeGroupViewCondition_Operator", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "TicketRequesterGroupViewCondition_Operator", c => c.Int());
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.TicketRequesterGroupViewCondition", "UserGroups.Id", "helpdesk.UserGroups");
            DropForeignKey("helpdesk.TicketRequesterGroupViewCondition", "ViewConditions.Id", "helpdesk.ViewConditions");
            DropForeignKey("helpdesk.TicketAssigneeGroupViewCondition", "UserGroups.Id", "helpdesk.UserGroups");
            DropForeignKey("helpdesk.TicketAssigneeGroupViewCondition", "ViewConditions.Id", "helpdesk.ViewConditions");
            DropIndex("helpdesk.TicketRequesterGroupViewCondition", new[] { "UserGroups.Id" });
            DropIndex("helpdesk.TicketRequesterGroupViewCondition", new[] { "ViewConditions.Id" });
            DropIndex("helpdesk.TicketAssigneeGroupViewCondition", new[] { "UserGroups.Id" });
            DropIndex("helpdesk.TicketAssigneeGroupViewCondition", new[] { "ViewConditions.Id" });
            DropColumn("helpdesk.ViewConditions", "TicketRequesterGroupViewCondition_Operator");
            DropColumn("helpdesk.ViewConditions", "TicketAssigneeGroupViewCondition_Operator");
            DropTable("helpdesk.TicketRequesterGroupViewCondition");
            DropTable("helpdesk.TicketAssigneeGroupViewCondition");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201711141109133_AddUserGroupsViewConditions"; }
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
