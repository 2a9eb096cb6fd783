/*
 * Adds a many-to-many table pairing view conditions with departments, plus a nullable operator
 * column on ViewConditions, and removes both in Down.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TicketRelatedDeviceDepartmentViewCondition : DbMigration
    {
        public override void Up()
        {
            // The properties map to the dotted column names "ViewConditions.Id" and
            // "Department.Id". The composite key stores each pair once, and both foreign keys
            // cascade, so deleting a view condition or a department removes its pairs.
            CreateTable(
                "helpdesk.TicketRelatedDeviceDepartmentViewCondition",
                c => new
                    {
                        ViewConditionsId = c.Guid(nullable: false, name: "ViewConditions.Id"),
                        DepartmentId = c.Int(nullable: false, name: "Department.Id"),
                    })
                .PrimaryKey(t => new { t.ViewConditionsId, t.DepartmentId })
                .ForeignKey("helpdesk.ViewConditions", t => t.ViewConditionsId, cascadeDelete: true)
                .ForeignKey("interoperability.Departments", t => t.DepartmentId, cascadeDelete: true)
                .Index(t => t.ViewConditionsId)
                .Index(t => t.DepartmentId);
            
            // Nullable int, so existing view condition rows get null.
            AddColumn("helpdesk.ViewConditions", "TicketRelatedDeviceDepartmentViewCondition_Operator", c => c.Int());
        }
        
        public override void Down()
        {
            // Down must use the dotted column names, not the C# property names, and drops keys and
            // indexes before the table.
            DropForeignKey("helpdesk.TicketRelatedDeviceDepartmentViewCondition", "Department.Id", "interoperability.Departments");
            DropForeignKey("helpdesk.TicketRelatedDeviceDepartmentViewCondition", "ViewConditions.Id", "helpdesk.ViewConditions");
            DropIndex("helpdesk.TicketRelatedDeviceDepartmentViewCondition", new[] { "Department.Id" });
            DropIndex("helpdesk.TicketRelatedDeviceDepartmentViewCondition", new[] { "ViewConditions.Id" });
            DropColumn("helpdesk.ViewConditions", "TicketRelatedDeviceDepartmentViewCondition_Operator");
            DropTable("helpdesk.TicketRelatedDeviceDepartmentViewCondition");
        }
    }
}
