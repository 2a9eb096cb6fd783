/*
 * Adds notification filter columns and a non-null Subject code on notifications, then fills
 * Subject from each row's Discriminator prefix with PostgreSQL updates; Down drops the same
 * columns in reverse order.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class UpdateNotificationsAndFilters : DbMigration
    {
        public override void Up()
        {
            // The four filter columns are nullable ints, so existing filter rows stay valid with
            // no value.
            AddColumn("helpdesk.FilterGroups", "FilterType_NotificationFilterType", c => c.Int());
            AddColumn("helpdesk.Filters", "NotificationDateFilter_DateFilterType", c => c.Int());
            AddColumn("helpdesk.Filters", "NotificationImportanceFilter_ImportanceType", c => c.Int());
            AddColumn("helpdesk.Filters", "NotificationSubjectFilter_NotificationSubjectType", c => c.Int());
            // The default of 0 fills every existing row, so a notification whose Discriminator
            // matches none of the prefixes below keeps Subject 0.
            AddColumn("helpdesk.Notifications", "Subject", c => c.Int(nullable: false, defaultValue: 0));
            Sql(@"
                UPDATE helpdesk.""Notifications"" SET
                ""Subject"" = 0
                WHERE ""Discriminator"" LIKE 'Ticket%';
            ");
            // The five prefixes start with different words, so each row is changed by at most one
            // of these updates.
            Sql(@"
                UPDATE helpdesk.""Notifications"" SET
                ""Subject"" = 1
                WHERE ""Discriminator"" LIKE 'Watcher%';
            ");
            Sql(@"
                UPDATE helpdesk.""Notifications"" SET
                ""Subject"" = 2
                WHERE ""Discriminator"" LIKE 'Absence%';
            ");
            Sql(@"
                UPDATE helpdesk.""Notifications"" SET
                ""Subject"" = 3
                WHERE ""Discriminator"" LIKE 'Automation%';
            ");
            Sql(@"
                UPDATE helpdesk.""Notifications"" SET
                ""Subject"" = 4
                WHERE ""Discriminator"" LIKE 'Error%';
            ");
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Notifications", "Subject");
            DropColumn("helpdesk.Filters", "NotificationSubjectFilter_NotificationSubjectType");
            DropColumn("helpdesk.Filters", "NotificationImportanceFilter_ImportanceType");
            DropColumn("helpdesk.Filters", "NotificationDateFilter_DateFilterType");
            DropColumn("helpdesk.FilterGroups", "FilterType_NotificationFilterType");
        }
    }
}
