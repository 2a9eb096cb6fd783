namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddFieldsToTicketAssignmentCustomFiltering : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddFieldsToTicketAssignmentCustomFiltering));
        
        string IMigrationMetadata.Id
        {
            get { return "201702210945100_AddFieldsToTicketAssignmentCustomFiltering"; }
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
            DropForeignKey("helpdesk.Filters", "Department_Id", "helpdesk.Departments");
            AddColumn("helpdesk.Filters", "TicketAssignmentDepartmentFilter_WithDepartment", c => c.Boolean());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Filters", "TicketAssignmentDepartmentFilter_WithDepartment");
            AddForeignKey("helpdesk.Filters", "Department_Id", "helpdesk.Departments", "Id", cascadeDelete: true);
        }
    }
}
