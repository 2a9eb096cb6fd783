/*
 * Applying or reverting this step performs no schema operation, since both methods are empty.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class PrintsOutSummaryAndBandwithConsumersWidgetsUpdate : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
