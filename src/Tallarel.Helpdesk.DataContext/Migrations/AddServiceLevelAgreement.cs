/*
 * Defines an Entity Framework 6 Code First migration that adds thirteen tables to the helpdesk
 * schema. The tables cover metrics and their conditions, working-week hours, free work days,
 * service level agreements and per-ticket metric events. Up creates each table with its primary
 * key, foreign keys and indexes. Down removes every foreign key, then every index, then every
 * table that Up added. The other partial declaration of this class supplies the IMigrationMetadata
 * Id and the Target model snapshot that the migrator uses with these two methods. Tickets, Users,
 * UserGroups, Categories and Priorities are referenced but not created here, so they must already
 * exist when Up runs.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddServiceLevelAgreement : DbMigration
    {
        /// <summary>
        /// Every single-reference foreign key column (Metric_Id, ServiceLevelAgreement_Id,
        /// WeekWorkingHours_Id, Week_Id, Ticket_Id) is nullable and declared without cascade
        /// delete, so a row may have no parent, and deleting a parent does not remove its children;
        /// only the six join tables further down cascade.
        /// </summary>
        public override void Up()
        {
            // The unique index on Date allows one row per exact datetime value. A second row with
            // the same Date is rejected, while two rows on the same day with different times are
            // both accepted.
            CreateTable(
                "helpdesk.FreeWorkDays",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid()),
                        Date = c.DateTime(nullable: false, defaultValue: new DateTime()),
                        Name = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.Date, unique: true);
            
            // Each condition belongs to at most one metric through Metric_Id. The trigger and
            // exclusion columns are all nullable ints. CommentKeyword is the only string column in
            // this migration that is both required and length-limited, at 128 characters.
            CreateTable(
                "helpdesk.MetricConditions",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid()),
                        Priority = c.Int(nullable: false, defaultValue: 0),
                        StartTriggeredByStatuses = c.Int(),
                        StartTriggeredByComment = c.Int(),
                        StopTriggeredByStatuses = c.Int(),
                        StopTriggeredByComment = c.Int(),
                        ExcludedByStatuses = c.Int(),
                        ExcludedByComment = c.Int(),
                        ExcludedByIsOverdue = c.Int(),
                        ExcludedByHasReminder = c.Int(),
                        Metric_Id = c.Guid(),
                        CommentKeyword = c.String(nullable: false, maxLength: 128, defaultValue: string.Empty),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Metrics", t => t.Metric_Id)
                .Index(t => t.Metric_Id);
            
            // A metric points to at most one service level agreement and at most one week of
            // working hours, each through an indexed nullable key. CreatedDate, CalendarType,
            // DurationInMinutes and both overdue flags are required, while TimeTrigger may be
            // null.
            CreateTable(
                "helpdesk.Metrics",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid()),
                        Name = c.String(),
                        Description = c.String(),
                        Code = c.String(),
                        CreatedDate = c.DateTime(nullable: false, defaultValue: new DateTime()),
                        TimeTrigger = c.DateTime(),
                        CalendarType = c.Int(nullable: false, defaultValue: 0),
                        DurationInMinutes = c.Int(nullable: false, defaultValue: 0),
                        OverdueNotificationsEnabled = c.Boolean(nullable: false, defaultValue: false),
                        OverdueAutomationsEnabled = c.Boolean(nullable: false, defaultValue: false),
                        ServiceLevelAgreement_Id = c.Guid(),
                        WeekWorkingHours_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Weeks", t => t.WeekWorkingHours_Id)
                .ForeignKey("helpdesk.ServiceLevelAgreements", t => t.ServiceLevelAgreement_Id)
                .Index(t => t.WeekWorkingHours_Id)
                .Index(t => t.ServiceLevelAgreement_Id);
            
            // Holds only a key. Its day rows live in WeekDayWorkHours, which points back through
            // Week_Id, and metrics reach a week through WeekWorkingHours_Id.
            CreateTable(
                "helpdesk.Weeks",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid()),
                    })
                .PrimaryKey(t => t.Id);
            
            // IsoDayOfWeek has no default and must be supplied on insert. StartTime and EndTime
            // are time columns with precision 6. No unique index covers Week_Id together with
            // IsoDayOfWeek, so the schema accepts several rows for the same day of one week.
            CreateTable(
                "helpdesk.WeekDayWorkHours",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid()),
                        IsoDayOfWeek = c.Int(nullable: false),
                        StartTime = c.Time(nullable: false, precision: 6, defaultValue: TimeSpan.Zero),
                        EndTime = c.Time(nullable: false, precision: 6, defaultValue: TimeSpan.Zero),
                        Week_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Weeks", t => t.Week_Id)
                .Index(t => t.Week_Id);
            
            // Like Weeks, holds only a key; metrics attach to it through
            // Metrics.ServiceLevelAgreement_Id.
            CreateTable(
                "helpdesk.ServiceLevelAgreements",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid()),
                    })
                .PrimaryKey(t => t.Id);
            
            // Records an event of some Type at OccurrenceDate against a ticket and a metric. Both
            // references are nullable, indexed and non-cascading, and helpdesk.Tickets must
            // already exist for the foreign key to be created.
            CreateTable(
                "helpdesk.TicketMetricEvents",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid()),
                        OccurrenceDate = c.DateTime(nullable: false, defaultValue: new DateTime()),
                        Type = c.Int(nullable: false, defaultValue: 0),
                        Ticket_Id = c.Guid(),
                        Metric_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Metrics", t => t.Metric_Id)
                .ForeignKey("helpdesk.Tickets", t => t.Ticket_Id)
                .Index(t => t.Metric_Id)
                .Index(t => t.Ticket_Id);
            
            // The six tables from here to the end each link MetricConditions many-to-many with one
            // other table, keyed by the pair of ids. Their columns are given dotted names such as
            // MetricConditions.Id, and Down must use exactly those names. Both foreign keys
            // cascade, so deleting a condition or the linked row also deletes the link rows.
            CreateTable(
                "helpdesk.AssigneeGroupsMetricCondition",
                c => new
                    {
                        MetricConditionsId = c.Guid(nullable: false, defaultValue: new Guid(), name: "MetricConditions.Id"),
                        UserGroupsId = c.Int(nullable: false, defaultValue: 0, name: "UserGroups.Id"),
                    })
                .PrimaryKey(t => new { t.MetricConditionsId, t.UserGroupsId })
                .ForeignKey("helpdesk.MetricConditions", t => t.MetricConditionsId, cascadeDelete: true)
                .ForeignKey("helpdesk.UserGroups", t => t.UserGroupsId, cascadeDelete: true)
                .Index(t => t.MetricConditionsId)
                .Index(t => t.UserGroupsId);
            
            // UsersId is an int because it must match the key type of helpdesk.Users, whereas the
            // category and priority links below use Guid keys.
            CreateTable(
                "helpdesk.AssigneeMetricCondition",
                c => new
                    {
                        MetricConditionsId = c.Guid(nullable: false, defaultValue: new Guid(), name: "MetricConditions.Id"),
                        UsersId = c.Int(nullable: false, defaultValue: 0, name: "Users.Id"),
                    })
                .PrimaryKey(t => new { t.MetricConditionsId, t.UsersId })
                .ForeignKey("helpdesk.MetricConditions", t => t.MetricConditionsId, cascadeDelete: true)
                .ForeignKey("helpdesk.Users", t => t.UsersId, cascadeDelete: true)
                .Index(t => t.MetricConditionsId)
                .Index(t => t.UsersId);
            
            // Same shape as the user links, but both columns are Guids, matching the keys of
            // helpdesk.Categories.
            CreateTable(
                "helpdesk.CategoriesMetricCondition",
                c => new
                    {
                        MetricConditionsId = c.Guid(nullable: false, defaultValue: new Guid(), name: "MetricConditions.Id"),
                        CategoriesId = c.Guid(nullable: false, defaultValue: new Guid(), name: "Categories.Id"),
                    })
                .PrimaryKey(t => new { t.MetricConditionsId, t.CategoriesId })
                .ForeignKey("helpdesk.MetricConditions", t => t.MetricConditionsId, cascadeDelete: true)
                .ForeignKey("helpdesk.Categories", t => t.CategoriesId, cascadeDelete: true)
                .Index(t => t.MetricConditionsId)
                .Index(t => t.CategoriesId);
            
            // Identical in layout to CategoriesMetricCondition, pointing at helpdesk.Priorities
            // instead.
            CreateTable(
                "helpdesk.PrioritiesMetricCondition",
                c => new
                    {
                        MetricConditionsId = c.Guid(nullable: false, defaultValue: new Guid(), name: "MetricConditions.Id"),
                        PrioritiesId = c.Guid(nullable: false, defaultValue: new Guid(), name: "Priorities.Id"),
                    })
                .PrimaryKey(t => new { t.MetricConditionsId, t.PrioritiesId })
                .ForeignKey("helpdesk.MetricConditions", t => t.MetricConditionsId, cascadeDelete: true)
                .ForeignKey("helpdesk.Priorities", t => t.PrioritiesId, cascadeDelete: true)
                .Index(t => t.MetricConditionsId)
                .Index(t => t.PrioritiesId);
            
            // Has the same columns and target as AssigneeGroupsMetricCondition and differs only by
            // table name, so one group may be linked to the same condition in either table, or in
            // both.
            CreateTable(
                "helpdesk.RequestorGroupsMetricCondition",
                c => new
                    {
                        MetricConditionsId = c.Guid(nullable: false, defaultValue: new Guid(), name: "MetricConditions.Id"),
                        UserGroupsId = c.Int(nullable: false, defaultValue: 0, name: "UserGroups.Id"),
                    })
                .PrimaryKey(t => new { t.MetricConditionsId, t.UserGroupsId })
                .ForeignKey("helpdesk.MetricConditions", t => t.MetricConditionsId, cascadeDelete: true)
                .ForeignKey("helpdesk.UserGroups", t => t.UserGroupsId, cascadeDelete: true)
                .Index(t => t.MetricConditionsId)
                .Index(t => t.UserGroupsId);
            
            // Mirrors AssigneeMetricCondition against helpdesk.Users. It is the last table Up
            // creates and the first that Down drops.
            CreateTable(
                "helpdesk.RequestorMetricCondition",
                c => new
                    {
                        MetricConditionsId = c.Guid(nullable: false, defaultValue: new Guid(), name: "MetricConditions.Id"),
                        UsersId = c.Int(nullable: false, defaultValue: 0, name: "Users.Id"),
                    })
                .PrimaryKey(t => new { t.MetricConditionsId, t.UsersId })
                .ForeignKey("helpdesk.MetricConditions", t => t.MetricConditionsId, cascadeDelete: true)
                .ForeignKey("helpdesk.Users", t => t.UsersId, cascadeDelete: true)
                .Index(t => t.MetricConditionsId)
                .Index(t => t.UsersId);
        }
        
        /// <summary>
        /// Reverses Up in three passes: all eighteen foreign keys, then all nineteen indexes, then
        /// all thirteen tables. Removing the constraints first means no key from this migration
        /// still points at a table when its DropTable runs. Any table, key or index added to Up
        /// must be mirrored here, or a rollback leaves it behind or makes a DropTable fail.
        /// </summary>
        public override void Down()
        {
            // Entity Framework derives the constraint name from the dependent table, column and
            // principal table, so these three values must match the Up declaration exactly.
            DropForeignKey("helpdesk.TicketMetricEvents", "Ticket_Id", "helpdesk.Tickets");
            DropForeignKey("helpdesk.TicketMetricEvents", "Metric_Id", "helpdesk.Metrics");
            DropForeignKey("helpdesk.Metrics", "ServiceLevelAgreement_Id", "helpdesk.ServiceLevelAgreements");
            DropForeignKey("helpdesk.Metrics", "WeekWorkingHours_Id", "helpdesk.Weeks");
            DropForeignKey("helpdesk.WeekDayWorkHours", "Week_Id", "helpdesk.Weeks");
            DropForeignKey("helpdesk.MetricConditions", "Metric_Id", "helpdesk.Metrics");
            // Join-table keys are addressed by the dotted column names that Up assigned through
            // the name argument, not by the lambda property names.
            DropForeignKey("helpdesk.RequestorMetricCondition", "Users.Id", "helpdesk.Users");
            DropForeignKey("helpdesk.RequestorMetricCondition", "MetricConditions.Id", "helpdesk.MetricConditions");
            DropForeignKey("helpdesk.RequestorGroupsMetricCondition", "UserGroups.Id", "helpdesk.UserGroups");
            DropForeignKey("helpdesk.RequestorGroupsMetricCondition", "MetricConditions.Id", "helpdesk.MetricConditions");
            DropForeignKey("helpdesk.PrioritiesMetricCondition", "Priorities.Id", "helpdesk.Priorities");
            DropForeignKey("helpdesk.PrioritiesMetricCondition", "MetricConditions.Id", "helpdesk.MetricConditions");
            DropForeignKey("helpdesk.CategoriesMetricCondition", "Categories.Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.CategoriesMetricCondition", "MetricConditions.Id", "helpdesk.MetricConditions");
            DropForeignKey("helpdesk.AssigneeMetricCondition", "Users.Id", "helpdesk.Users");
            DropForeignKey("helpdesk.AssigneeMetricCondition", "MetricConditions.Id", "helpdesk.MetricConditions");
            DropForeignKey("helpdesk.AssigneeGroupsMetricCondition", "UserGroups.Id", "helpdesk.UserGroups");
            DropForeignKey("helpdesk.AssigneeGroupsMetricCondition", "MetricConditions.Id", "helpdesk.MetricConditions");
            // Indexes are identified by their column lists, so the dotted join-table column names
            // appear here as well.
            DropIndex("helpdesk.RequestorMetricCondition", new[] { "Users.Id" });
            DropIndex("helpdesk.RequestorMetricCondition", new[] { "MetricConditions.Id" });
            DropIndex("helpdesk.RequestorGroupsMetricCondition", new[] { "UserGroups.Id" });
            DropIndex("helpdesk.RequestorGroupsMetricCondition", new[] { "MetricConditions.Id" });
            DropIndex("helpdesk.PrioritiesMetricCondition", new[] { "Priorities.Id" });
            DropIndex("helpdesk.PrioritiesMetricCondition", new[] { "MetricConditions.Id" });
            DropIndex("helpdesk.CategoriesMetricCondition", new[] { "Categories.Id" });
            DropIndex("helpdesk.CategoriesMetricCondition", new[] { "MetricConditions.Id" });
            DropIndex("helpdesk.AssigneeMetricCondition", new[] { "Users.Id" });
            DropIndex("helpdesk.AssigneeMetricCondition", new[] { "MetricConditions.Id" });
            DropIndex("helpdesk.AssigneeGroupsMetricCondition", new[] { "UserGroups.Id" });
            DropIndex("helpdesk.AssigneeGroupsMetricCondition", new[] { "MetricConditions.Id" });
            DropIndex("helpdesk.TicketMetricEvents", new[] { "Ticket_Id" });
            DropIndex("helpdesk.TicketMetricEvents", new[] { "Metric_Id" });
            DropIndex("helpdesk.WeekDayWorkHours", new[] { "Week_Id" });
            DropIndex("helpdesk.Metrics", new[] { "ServiceLevelAgreement_Id" });
            DropIndex("helpdesk.Metrics", new[] { "WeekWorkingHours_Id" });
            DropIndex("helpdesk.MetricConditions", new[] { "Metric_Id" });
            // This unique Date index is the only index in the migration that does not back a
            // foreign key.
            DropIndex("helpdesk.FreeWorkDays", new[] { "Date" });
            // With all keys and indexes gone, the join tables go first and FreeWorkDays last, the
            // reverse of their creation order.
            DropTable("helpdesk.RequestorMetricCondition");
            DropTable("helpdesk.RequestorGroupsMetricCondition");
            DropTable("helpdesk.PrioritiesMetricCondition");
            DropTable("helpdesk.CategoriesMetricCondition");
            DropTable("helpdesk.AssigneeMetricCondition");
            DropTable("helpdesk.AssigneeGroupsMetricCondition");
            DropTable("helpdesk.TicketMetricEvents");
            DropTable("helpdesk.ServiceLevelAgreements");
            DropTable("helpdesk.WeekDayWorkHours");
            DropTable("helpdesk.Weeks");
            DropTable("helpdesk.Metrics");
            DropTable("helpdesk.MetricConditions");
            DropTable("helpdesk.FreeWorkDays");
        }
    }
}
