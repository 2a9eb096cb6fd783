/*
 * Extends the helpdesk.AutomationConditions table with four group-based condition shapes: four
 * Assignee and Requester group conditions, each with an integer operator column and an argument
 * column that must name a row in helpdesk.UserGroups. Up adds the columns, then indexes the
 * argument columns, then adds the foreign keys. Down takes these out in the reverse order, using
 * the same table, column and index names.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddAutomationUserGroupConditions : DbMigration
    {
        /// <summary>
        /// Every added column is a nullable int, so rows already in the table take null and need no
        /// default value.
        /// </summary>
        public override void Up()
        {
            AddColumn("helpdesk.AutomationConditions", "AssigneeGroupChangedCondition_Operator", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "AssigneeGroupCondition_Operator", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "RequesterGroupChangedCondition_Operator", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "RequesterGroupCondition_Operator", c => c.Int());
            // The four Argument_Id columns hold UserGroups.Id values; the matching Operator
            // columns above carry no constraint.
            AddColumn("helpdesk.AutomationConditions", "AssigneeGroupChangedCondition_Argument_Id", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "AssigneeGroupCondition_Argument_Id", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "RequesterGroupChangedCondition_Argument_Id", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "RequesterGroupCondition_Argument_Id", c => c.Int());
            // The explicit index names end in 11 to 14; Down drops them by these exact names, so a
            // rename here must be made there too.
            CreateIndex("helpdesk.AutomationConditions", "AssigneeGroupChangedCondition_Argument_Id", name: "IX_Argument_Id11");
            CreateIndex("helpdesk.AutomationConditions", "AssigneeGroupCondition_Argument_Id", name: "IX_Argument_Id12");
            CreateIndex("helpdesk.AutomationConditions", "RequesterGroupChangedCondition_Argument_Id", name: "IX_Argument_Id13");
            CreateIndex("helpdesk.AutomationConditions", "RequesterGroupCondition_Argument_Id", name: "IX_Argument_Id14");
            // Each key checks that a non-null argument matches an existing UserGroups.Id; null
            // arguments pass unchecked.
            AddForeignKey("helpdesk.AutomationConditions", "AssigneeGroupChangedCondition_Argument_Id", "helpdesk.UserGroups", "Id");
            AddForeignKey("helpdesk.AutomationConditions", "AssigneeGroupCondition_Argument_Id", "helpdesk.UserGroups", "Id");
            AddForeignKey("helpdesk.AutomationConditions", "RequesterGroupChangedCondition_Argument_Id", "helpdesk.UserGroups", "Id");
            AddForeignKey("helpdesk.AutomationConditions", "RequesterGroupCondition_Argument_Id", "helpdesk.UserGroups", "Id");
        }
        
        /// <summary>
        /// Undoes Up by dropping keys, then indexes, then columns, which discards any stored group
        /// conditions.
        /// </summary>
        public override void Down()
        {
            // Foreign keys go first because a column cannot be dropped while a constraint still
            // uses it.
            DropForeignKey("helpdesk.AutomationConditions", "RequesterGroupCondition_Argument_Id", "helpdesk.UserGroups");
            DropForeignKey("helpdesk.AutomationConditions", "RequesterGroupChangedCondition_Argument_Id", "helpdesk.UserGroups");
            DropForeignKey("helpdesk.AutomationConditions", "AssigneeGroupCondition_Argument_Id", "helpdesk.UserGroups");
            DropForeignKey("helpdesk.AutomationConditions", "AssigneeGroupChangedCondition_Argument_Id", "helpdesk.UserGroups");
            DropIndex("helpdesk.AutomationConditions", "IX_Argument_Id14");
            DropIndex("helpdesk.AutomationConditions", "IX_Argument_Id13");
            DropIndex("helpdesk.AutomationConditions", "IX_Argument_Id12");
            DropIndex("helpdesk.AutomationConditions", "IX_Argument_Id11");
            // Columns are dropped only after their indexes and keys are gone.
            DropColumn("helpdesk.AutomationConditions", "RequesterGroupCondition_Argument_Id");
            DropColumn("helpdesk.AutomationConditions", "RequesterGroupChangedCondition_Argument_Id");
            DropColumn("helpdesk.AutomationConditions", "AssigneeGroupCondition_Argument_Id");
            DropColumn("helpdesk.AutomationConditions", "AssigneeGroupChangedCondition_Argument_Id");
            DropColumn("helpdesk.AutomationConditions", "RequesterGroupCondition_Operator");
            DropColumn("helpdesk.AutomationConditions", "RequesterGroupChangedCondition_Operator");
            DropColumn("helpdesk.AutomationConditions", "AssigneeGroupCondition_Operator");
            DropColumn("helpdesk.AutomationConditions", "AssigneeGroupChangedCondition_Operator");
        }
    }
}
