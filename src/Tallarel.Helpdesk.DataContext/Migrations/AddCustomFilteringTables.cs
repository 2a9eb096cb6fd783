/*
 * Creates six tables in the helpdesk schema that hold per-user filtering setups, and removes them
 * again. A helpdesk.Users row owns UserCustomFilterings rows, and these own FilterGroups and Views
 * rows. Groups own UserFilters rows that point at Filters rows, and views own ViewConditions rows.
 * Up creates each referenced table before the tables that point at it, and Down drops constraints,
 * then indexes, then tables.
 */
using System;
using System.Data.Entity.Migrations;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    public partial class AddCustomFilteringTables : DbMigration
    {
        /// <summary>
        /// Each child table gets a non-unique index on its foreign key column, so one parent can
        /// own many children. Every foreign key cascades on delete, so removing a helpdesk.Users
        /// row removes its filterings, their groups and views, and then their user filters and view
        /// conditions.
        /// </summary>
        public override void Up()
        {
            // Filters has no foreign key of its own and is created first so that UserFilters can
            // reference it. Every AdvancedFilterModel column is nullable except TextValue, which
            // is required and capped at 128 characters.
            CreateTable(
                "helpdesk.Filters",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        AdvancedFilterModel_SearchParameter = c.Int(),
                        AdvancedFilterModel_Specification = c.Guid(),
                        AdvancedFilterModel_Comparer = c.Int(),
                        AdvancedFilterModel_Value = c.Guid(),
                        AdvancedFilterModel_MultiSelect = c.Int(),
                        AdvancedFilterModel_TextValue = c.String(nullable: false, maxLength: 128, defaultValue: ""),
                    })
                .PrimaryKey(t => t.Id);
            
            // helpdesk.Users is referenced here but not created by this migration, so it must
            // already exist before Up runs.
            CreateTable(
                "helpdesk.UserCustomFilterings",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        User_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Users", t => t.User_Id, cascadeDelete: true)
                .Index(t => t.User_Id);
            
            // Created after UserCustomFilterings because its foreign key needs that table in
            // place. Every column is required, so each group must belong to a filtering record.
            CreateTable(
                "helpdesk.FilterGroups",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        IsOrSuggestion = c.Boolean(nullable: false),
                        LogicalOperator = c.Int(nullable: false),
                        Position = c.Int(nullable: false),
                        UserCustomFiltering_Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.UserCustomFilterings", t => t.UserCustomFiltering_Id, cascadeDelete: true)
                .Index(t => t.UserCustomFiltering_Id);
            
            // Links one filter group to one Filters row. Deleting either parent deletes the link,
            // but deleting a link leaves its Filters row in place, so several links can share one
            // filter.
            CreateTable(
                "helpdesk.UserFilters",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Inverted = c.Boolean(nullable: false),
                        LogicalOperator = c.Int(nullable: false),
                        FilterId = c.Guid(nullable: false),
                        FilterGroup_Id = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Filters", t => t.FilterId, cascadeDelete: true)
                .ForeignKey("helpdesk.FilterGroups", t => t.FilterGroup_Id, cascadeDelete: true)
                .Index(t => t.FilterId)
                .Index(t => t.FilterGroup_Id);
            
            // Also hangs off UserCustomFilterings, so one filtering record can own several groups
            // and several views side by side. Color is the only nullable column.
            CreateTable(
                "helpdesk.Views",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        CloseReasonCategory = c.Int(nullable: false, defaultValue: 0),
                        Color = c.String(),
                        CustomizedCreationDisplayColumns = c.Int(nullable: false, defaultValue: 0),
                        Favorite = c.Boolean(nullable: false, defaultValue: false),
                        UserCustomFiltering_Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.UserCustomFilterings", t => t.UserCustomFiltering_Id, cascadeDelete: true)
                .Index(t => t.UserCustomFiltering_Id);
            
            // Created last because it references Views. Apart from Id, LabelIconSelector and
            // View_Id every column is nullable, so a condition row can fill in only the settings
            // it uses.
            CreateTable(
                "helpdesk.ViewConditions",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        CommonFilterTimeSpan = c.Int(),
                        CommonFilterTimeSpanColumnSelector = c.Int(),
                        Grouping = c.Int(),
                        SavingCategoryFk = c.Guid(),
                        RefreshTimePeriods = c.Int(),
                        CreationDisplayUdpated = c.DateTime(),
                        GroupingYOffsetChildTopLevel = c.Int(),
                        RegexpPattern_Limit = c.Int(),
                        RegexpPattern_Offset = c.Int(),
                        SortingTime = c.DateTime(),
                        SortingAttribute = c.Int(),
                        TimeSpanModel_YearTo = c.Guid(),
                        ResultLimitModel_LimitNumber = c.Int(),
                        RegexpPattern_Pattern = c.String(),
                        ResultLimitModel_LimitOption = c.Int(),
                        SortingOrder = c.Int(),
                        TimeSpanModel_DurationType = c.Int(),
                        TimeSpanModel_MonthFrom = c.Int(),
                        TimeSpanModel_YearFrom = c.Int(),
                        SortingDisplayColumnSorting = c.String(),
                        LabelIconSelector = c.String(nullable: false, maxLength: 128, defaultValue: ""),
                        View_Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Views", t => t.View_Id, cascadeDelete: true)
                .Index(t => t.View_Id);
            
        }
        
        /// <summary>
        /// Reverses Up in three passes, so nothing is removed while another object still depends on
        /// it.
        /// </summary>
        public override void Down()
        {
            // All six foreign keys are dropped first, so no table is still held in place by a
            // constraint from another table.
            DropForeignKey("helpdesk.Views", "UserCustomFiltering_Id", "helpdesk.UserCustomFilterings");
            DropForeignKey("helpdesk.ViewConditions", "View_Id", "helpdesk.Views");
            DropForeignKey("helpdesk.UserCustomFilterings", "User_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.FilterGroups", "UserCustomFiltering_Id", "helpdesk.UserCustomFilterings");
            DropForeignKey("helpdesk.UserFilters", "FilterGroup_Id", "helpdesk.FilterGroups");
            DropForeignKey("helpdesk.UserFilters", "FilterId", "helpdesk.Filters");
            // Indexes are dropped explicitly to mirror the Index calls in Up.
            DropIndex("helpdesk.ViewConditions", new[] { "View_Id" });
            DropIndex("helpdesk.Views", new[] { "UserCustomFiltering_Id" });
            DropIndex("helpdesk.UserFilters", new[] { "FilterGroup_Id" });
            DropIndex("helpdesk.UserFilters", new[] { "FilterId" });
            DropIndex("helpdesk.FilterGroups", new[] { "UserCustomFiltering_Id" });
            DropIndex("helpdesk.UserCustomFilterings", new[] { "User_Id" });
            // Tables are dropped children before parents, the reverse of creation: ViewConditions
            // before Views, UserFilters before FilterGroups, and Filters last.
            DropTable("helpdesk.ViewConditions");
            DropTable("helpdesk.Views");
            DropTable("helpdesk.UserFilters");
            DropTable("helpdesk.FilterGroups");
            DropTable("helpdesk.UserCustomFilterings");
            DropTable("helpdesk.Filters");
        }
    }
}
