using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class TicketAssignmentCustomFilters : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TicketAssignmentCustomFilters));

        string IMigrationMetadata.Id
        {
            get { return "201702070857551_TicketAssignmentCustomFilters"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        /// <inheritdoc />
        public override void Up()
        {
            DropForeignKey("helpdesk.Filters", "Category_Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories");

            AddColumn("helpdesk.FilterGroups", "FilterType_TicketAssignmentFilterType", c => c.Int());
            AddColumn("helpdesk.Filters", "TicketAssignmentStatusFilter_IsActiveTicketAssignment", c => c.Boolean());
            AddColumn("helpdesk.Filters", "Department_Id", c => c.Int());
            AddColumn("helpdesk.Filters", "User_Id", c => c.Int());
            AddColumn("helpdesk.Filters", "Category_Id2", c => c.Guid());

            CreateIndex("helpdesk.Filters", "Department_Id");
            CreateIndex("helpdesk.Filters", "User_Id");
            CreateIndex("helpdesk.Filters", "Category_Id2");

            AddForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.Filters", "Department_Id", "helpdesk.Departments", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.Filters", "User_Id", "helpdesk.Users", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.Filters", "Category_Id", "helpdesk.Categories", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.Filters", "Category_Id2", "helpdesk.Categories", "Id", cascadeDelete: true);

            // Select all custom filtering categories set to the old version of 1:1 relation
            // and set their Category_Id2 to old version Category_Id1 to provide backwards
            // compatibility for comparison
            // The Discriminator field constraint is given as a hardcoded value
            Sql("UPDATE \"helpdesk\".\"Filters\" SET \"Category_Id2\" = \"Category_Id1\" WHERE \"Category_Id2\" "
                + "IS NULL AND \"Category_Id1\" IS NOT NULL AND \"Discriminator\" = 'TicketCategoryFilter'");
        }
        
        /// <inheritdoc />
        public override void Down()
        {
            DropForeignKey("helpdesk.Filters", "Category_Id2", "helpdesk.Categories");
            DropForeignKey("helpdesk.Filters", "Category_Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.Filters", "User_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Filters", "Department_Id", "helpdesk.Departments");
            DropForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories");
            DropIndex("helpdesk.Filters", new[] {"Category_Id2"});
            DropIndex("helpdesk.Filters", new[] {"User_Id"});
            DropIndex("helpdesk.Filters", new[] {"Department_Id"});
            DropColumn("helpdesk.Filters", "Category_Id2");
            DropColumn("helpdesk.Filters", "User_Id");
            DropColumn("helpdesk.Filters", "Department_Id");
            DropColumn("helpdesk.Filters", "TicketAssignmentStatusFilter_IsActiveTicketAssignment");
            DropColumn("helpdesk.FilterGroups", "FilterType_TicketAssignmentFilterType");
            AddForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.Filters", "Category_Id", "helpdesk.Categories", "Id");
        }
    }
}
