/*
 * Applies an Entity Framework 6 schema change. Up adds two join tables that pair categories with
 * user groups, one for tickets and one for articles, and two non-null boolean flags on categories.
 * It also rebuilds the keys of two condition join tables and three foreign keys so that they
 * cascade on delete. Down undoes these steps in reverse order, restoring the earlier key column
 * order, a nullable TicketAssignment_Id and foreign keys without cascade delete.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RestrictedCategoryVisibilityForGroup : DbMigration
    {
        public override void Up()
        {
            // These foreign keys, the index and the two primary keys are dropped before the column
            // and keys they rest on are changed, and are recreated near the end of Up.
            DropForeignKey("helpdesk.TicketAssignmentConditions", "TicketAssignment_Id", "helpdesk.TicketAssignments");
            DropForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories");
            DropForeignKey("helpdesk.Filters", "Department_Id", "interoperability.Departments");
            DropIndex("helpdesk.TicketAssignmentConditions", new[] { "TicketAssignment_Id" });
            // The composite keys are re-added with the same two columns in the opposite order, so
            // the condition Id becomes the leading key column instead of the Category or
            // Department Id.
            DropPrimaryKey("helpdesk.CategoryCategoryTicketAssignmentConditions");
            DropPrimaryKey("helpdesk.DepartmentDepartmentTicketAssignmentConditions");
            // Each row grants one user group visibility of one category's articles. The composite
            // key forbids duplicate pairs, and cascade delete removes a pair when either its
            // category or its group is deleted. The column names contain a dot, as in
            // Categories.Id, and Down must use those exact names.
            CreateTable(
                "helpdesk.ArticleCategoriesVisibleForGroups",
                c => new
                    {
                        CategoriesId = c.Guid(nullable: false, name: "Categories.Id"),
                        UserGroupsId = c.Int(nullable: false, name: "UserGroups.Id"),
                    })
                .PrimaryKey(t => new { t.CategoriesId, t.UserGroupsId })
                .ForeignKey("helpdesk.Categories", t => t.CategoriesId, cascadeDelete: true)
                .ForeignKey("interoperability.UserGroups", t => t.UserGroupsId, cascadeDelete: true)
                .Index(t => t.CategoriesId)
                .Index(t => t.UserGroupsId);
            
            // This table has the same shape as the article table but is kept separate, so ticket
            // visibility and article visibility can be granted independently.
            CreateTable(
                "helpdesk.TicketCategoriesVisibleForGroups",
                c => new
                    {
                        CategoriesId = c.Guid(nullable: false, name: "Categories.Id"),
                        UserGroupsId = c.Int(nullable: false, name: "UserGroups.Id"),
                    })
                .PrimaryKey(t => new { t.CategoriesId, t.UserGroupsId })
                .ForeignKey("helpdesk.Categories", t => t.CategoriesId, cascadeDelete: true)
                .ForeignKey("interoperability.UserGroups", t => t.UserGroupsId, cascadeDelete: true)
                .Index(t => t.CategoriesId)
                .Index(t => t.UserGroupsId);
            
            // The default of false lets these non-null columns be added to tables that already
            // have rows; every existing category starts with both flags false.
            AddColumn("helpdesk.Categories", "RestrictedVisibilityForTickets", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("helpdesk.Categories", "RestrictedVisibilityForArticles", c => c.Boolean(nullable: false, defaultValue: false));
            // Making this column non-null fails if any existing row still holds null in it.
            AlterColumn("helpdesk.TicketAssignmentConditions", "TicketAssignment_Id", c => c.Guid(nullable: false));
            AddPrimaryKey("helpdesk.CategoryCategoryTicketAssignmentConditions", new[] { "CategoryTicketAssignmentCondition_Id", "Category_Id" });
            AddPrimaryKey("helpdesk.DepartmentDepartmentTicketAssignmentConditions", new[] { "DepartmentTicketAssignmentCondition_Id", "Department_Id" });
            // The index and foreign key are rebuilt after the column change, now with cascade
            // delete, so deleting a TicketAssignment also deletes its conditions.
            CreateIndex("helpdesk.TicketAssignmentConditions", "TicketAssignment_Id");
            AddForeignKey("helpdesk.TicketAssignmentConditions", "TicketAssignment_Id", "helpdesk.TicketAssignments", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.Filters", "Department_Id", "interoperability.Departments", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            // Down mirrors Up in reverse: the new tables' foreign keys and indexes are removed
            // before the tables themselves, using the dotted column names given when the tables
            // were created.
            DropForeignKey("helpdesk.Filters", "Department_Id", "interoperability.Departments");
            DropForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories");
            DropForeignKey("helpdesk.TicketAssignmentConditions", "TicketAssignment_Id", "helpdesk.TicketAssignments");
            DropForeignKey("helpdesk.TicketCategoriesVisibleForGroups", "UserGroups.Id", "interoperability.UserGroups");
            DropForeignKey("helpdesk.TicketCategoriesVisibleForGroups", "Categories.Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.ArticleCategoriesVisibleForGroups", "UserGroups.Id", "interoperability.UserGroups");
            DropForeignKey("helpdesk.ArticleCategoriesVisibleForGroups", "Categories.Id", "helpdesk.Categories");
            DropIndex("helpdesk.TicketCategoriesVisibleForGroups", new[] { "UserGroups.Id" });
            DropIndex("helpdesk.TicketCategoriesVisibleForGroups", new[] { "Categories.Id" });
            DropIndex("helpdesk.ArticleCategoriesVisibleForGroups", new[] { "UserGroups.Id" });
            DropIndex("helpdesk.ArticleCategoriesVisibleForGroups", new[] { "Categories.Id" });
            DropIndex("helpdesk.TicketAssignmentConditions", new[] { "TicketAssignment_Id" });
            DropPrimaryKey("helpdesk.DepartmentDepartmentTicketAssignmentConditions");
            DropPrimaryKey("helpdesk.CategoryCategoryTicketAssignmentConditions");
            AlterColumn("helpdesk.TicketAssignmentConditions", "TicketAssignment_Id", c => c.Guid());
            DropColumn("helpdesk.Categories", "RestrictedVisibilityForArticles");
            DropColumn("helpdesk.Categories", "RestrictedVisibilityForTickets");
            // Dropping these tables and flag columns discards all visibility grants and flag
            // values, and running Up again does not bring them back.
            DropTable("helpdesk.TicketCategoriesVisibleForGroups");
            DropTable("helpdesk.ArticleCategoriesVisibleForGroups");
            // The original column order is restored, with the Category or Department Id leading.
            AddPrimaryKey("helpdesk.DepartmentDepartmentTicketAssignmentConditions", new[] { "Department_Id", "DepartmentTicketAssignmentCondition_Id" });
            AddPrimaryKey("helpdesk.CategoryCategoryTicketAssignmentConditions", new[] { "Category_Id", "CategoryTicketAssignmentCondition_Id" });
            CreateIndex("helpdesk.TicketAssignmentConditions", "TicketAssignment_Id");
            // These foreign keys are recreated without cascadeDelete, so deleting a referenced row
            // no longer removes the dependent rows.
            AddForeignKey("helpdesk.Filters", "Department_Id", "interoperability.Departments", "Id");
            AddForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories", "Id");
            AddForeignKey("helpdesk.TicketAssignmentConditions", "TicketAssignment_Id", "helpdesk.TicketAssignments", "Id");
        }
    }
}
