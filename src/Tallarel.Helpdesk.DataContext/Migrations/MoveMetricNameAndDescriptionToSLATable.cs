namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MoveMetricNameAndDescriptionToSLATable : DbMigration
    {
        public override void Up()
        {
            // The new columns are nullable strings, so existing agreements start with null Name
            // and Description.
            AddColumn("helpdesk.ServiceLevelAgreements", "Name", c => c.String());
            AddColumn("helpdesk.ServiceLevelAgreements", "Description", c => c.String());
            // Metric names and descriptions are dropped without being copied to the agreements.
            DropColumn("helpdesk.Metrics", "Name");
            DropColumn("helpdesk.Metrics", "Description");
        }
        
        public override void Down()
        {
            // Down re-adds the metric columns empty and discards the agreement values.
            AddColumn("helpdesk.Metrics", "Description", c => c.String());
            AddColumn("helpdesk.Metrics", "Name", c => c.String());
            DropColumn("helpdesk.ServiceLevelAgreements", "Description");
            DropColumn("helpdesk.ServiceLevelAgreements", "Name");
        }
    }
}
