using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ExtendTicketMetricEvents_OverRunDate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ExtendTicketMetricEvents_OverRunDate));
        
        string IMigrationMetadata.Id
        {
            get { return "201704191827323_ExtendTicketMetricEvents_OverRunDate"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AddColumn("helpdesk.TicketMetricEvents", "OverRunDate", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.TicketMetricEvents", "OverRunDate");
        }
    }
}
