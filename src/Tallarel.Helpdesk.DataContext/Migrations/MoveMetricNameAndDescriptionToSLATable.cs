/*
 * Moves Name and Description from metrics to service level agreements. Up adds both columns to the
 * agreements, copies the values from metrics, then drops them from metrics. Down restores the
 * metric columns but copies no values back.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MoveMetricNameAndDescriptionToSLATable : DbMigration
    {
        public override void Up()
        {
            // The new columns are nullable strings; each agreement takes the name and description
            // of its metric before the metric columns are dropped.
            AddColumn("helpdesk.ServiceLevelAgreements", "Name", c => c.String());
            AddColumn("helpdesk.ServiceLevelAgreements", "Description", c => c.String());
            // An agreement that no metric references keeps null. If several metrics reference one
            // agreement, PostgreSQL's UPDATE ... FROM takes the values of one of them, in no set
            // order.
            Sql(@"UPDATE helpdesk.""ServiceLevelAgreements"" AS s SET ""Name"" = m.""Name"", ""Description"" = m.""Description"" FROM helpdesk.""Metrics"" AS m WHERE m.""ServiceLevelAgreement_Id"" = s.""Id""");
            DropColumn("helpdesk.Metrics", "Name");
            DropColumn("helpdesk.Metrics", "Description");
        }
        
        public override void Down()
        {
            AddColumn("helpdesk.Metrics", "Description", c => c.String());
            AddColumn("helpdesk.Metrics", "Name", c => c.String());
            DropColumn("helpdesk.ServiceLevelAgreements", "Description");
            DropColumn("helpdesk.ServiceLevelAgreements", "Name");
        }
    }
}
