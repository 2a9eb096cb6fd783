namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Linq.Expressions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddedAutomatonAssigneeCondition : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("helpdesk.AutomationConditions", "AssigneeChangedCondition_Operator", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "AssigneeCondition_Operator", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "AssigneeChangedCondition_Argument_Id", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "AssigneeCondition_Argument_Id", c => c.Int());
            CreateIndex("helpdesk.AutomationConditions", "AssigneeChangedCondition_Argument_Id", unique: false, name: "IX_Argument_Id9");
            CreateIndex("helpdesk.AutomationConditions", "AssigneeCondition_Argument_Id", unique: false, name: "IX_Argument_Id10");
            AddForeignKey("helpdesk.AutomationConditions", "AssigneeChangedCondition_Argument_Id", "helpdesk.Users", "Id");
            AddForeignKey("helpdesk.AutomationConditions", "AssigneeCondition_Argument_Id", "helpdesk.Users", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.AutomationConditions", "AssigneeCondition_Argument_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.AutomationConditions", "AssigneeChangedCondition_Argument_Id", "helpdesk.Users");
            DropIndex("helpdesk.AutomationConditions", "IX_Argument_Id10");
            DropIndex("helpdesk.AutomationConditions", "IX_Argument_Id9");
            DropColumn("helpdesk.AutomationConditions", "AssigneeCondition_Argument_Id");
            DropColumn("helpdesk.AutomationConditions", "AssigneeChangedCondition_Argument_Id");
            DropColumn("helpdesk.AutomationConditions", "AssigneeCondition_Operator");
            DropColumn("helpdesk.AutomationConditions", "AssigneeChangedCondition_Operator");
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201609051013498_AddedAutomatonAssigneeCondition"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(AddedAutomatonAssigneeCondition));
    }
}
