/*
 * Up deletes Conditions and Actions rows that have no Automation_Id, renames the three automation
 * tables to carry an Automation prefix, renames the action link column in the runs table, and
 * makes Automation_Id required. Down undoes the schema steps in reverse order but cannot restore
 * the deleted rows.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FixAutomationConditionsAndActions : DbMigration
    {
        public override void Up()
        {
            // Removed unused entries from Conditions and Actions tables
            Sql("DELETE FROM helpdesk.\"Conditions\" WHERE \"Automation_Id\" IS NULL;");
            // These deletes must come before the NOT NULL change below, since any row with a null
            // Automation_Id would make that change fail.
            Sql("DELETE FROM helpdesk.\"Actions\" WHERE \"Automation_Id\" IS NULL;");

            RenameTable("helpdesk.ActionRuns", "AutomationActionRuns");
            RenameTable("helpdesk.Actions", "AutomationActions");
            RenameTable("helpdesk.Conditions", "AutomationConditions");
            // Indexes come off before the column changes and are rebuilt afterwards, so each one
            // is built on the final column name and type.
            DropIndex("helpdesk.AutomationActions", new[] { "Automation_Id" });
            DropIndex("helpdesk.AutomationConditions", new[] { "Automation_Id" });
            // This index is dropped by its explicit name rather than by its column, so the string
            // must match the existing index name exactly.
            DropIndex("helpdesk.AutomationActionRuns", "ActionRuns_IX_Action_Id");
            RenameColumn(table: "helpdesk.AutomationActionRuns", name: "Action_Id", newName: "AutomationAction_Id");
            // Both Automation_Id columns become required, so every remaining condition and action
            // must belong to an automation.
            AlterColumn("helpdesk.AutomationActions", "Automation_Id", c => c.Guid(nullable: false));
            AlterColumn("helpdesk.AutomationConditions", "Automation_Id", c => c.Guid(nullable: false));
            CreateIndex("helpdesk.AutomationActions", "Automation_Id");
            CreateIndex("helpdesk.AutomationConditions", "Automation_Id");
            CreateIndex("helpdesk.AutomationActionRuns", "AutomationAction_Id");
        }
        
        public override void Down()
        {
            DropIndex("helpdesk.AutomationConditions", new[] { "Automation_Id" });
            DropIndex("helpdesk.AutomationActions", new[] { "Automation_Id" });
            DropIndex("helpdesk.AutomationActionRuns", new[] { "AutomationAction_Id" });
            AlterColumn("helpdesk.AutomationConditions", "Automation_Id", c => c.Guid());
            AlterColumn("helpdesk.AutomationActions", "Automation_Id", c => c.Guid());
            // The index on AutomationAction_Id was dropped above; the later CreateIndex on
            // Action_Id recreates it for the renamed column.
            RenameColumn(table: "helpdesk.AutomationActionRuns", name: "AutomationAction_Id", newName: "Action_Id");
            CreateIndex("helpdesk.AutomationConditions", "Automation_Id");
            CreateIndex("helpdesk.AutomationActions", "Automation_Id");
            CreateIndex("helpdesk.AutomationActionRuns", "Action_Id");
            // Tables get their old names back only at the end, because every step above addresses
            // them by their new names.
            RenameTable("helpdesk.AutomationConditions", "Conditions");
            RenameTable("helpdesk.AutomationActions", "Actions");
            RenameTable("helpdesk.AutomationActionRuns", "ActionRuns");
        }
    }
}
