namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimeResolveTypeAddedToWidgetTableForUpcomingSLAMetricWarningSupport : DbMigration
    {
        /// <summary>
        /// Existing widget rows receive 0 because the column is non-nullable.
        /// </summary>
        public override void Up()
        {
            AddColumn("securitydashboard.Widgets", "TimeResolveType", c => c.Int(nullable: false));
        }
        
        /// <summary>
        /// Dropping the column discards every stored value. Re-running Up brings back only 0.
        /// </summary>
        public override void Down()
        {
            DropColumn("securitydashboard.Widgets", "TimeResolveType");
        }
    }
}
