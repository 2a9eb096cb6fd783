/*
 * Adds a nullable integer TimeResolveType column to the shared Widgets table, where rows that
 * already exist start as null. Down removes the column.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimeResolveTypeAddedToWidgetTableForUpcomingSLAMetricWarningSupport : DbMigration
    {
        public override void Up()
        {
            // Because the column is nullable, existing rows need no default value.
            AddColumn("securitydashboard.Widgets", "TimeResolveType", c => c.Int());
        }
        
        /// <summary>
        /// Dropping the column discards every stored value.
        /// </summary>
        public override void Down()
        {
            DropColumn("securitydashboard.Widgets", "TimeResolveType");
        }
    }
}
