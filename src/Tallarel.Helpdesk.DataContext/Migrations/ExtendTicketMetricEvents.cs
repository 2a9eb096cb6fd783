using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ExtendTicketMetricEvents : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ExtendTicketMetricEvents));
        
        string IMigrationMetadata.Id
        {
            get { return "201704180722170_ExtendTicketMetricEvents"; }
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
            AddColumn("helpdesk.TicketMetricEvents", "TransgressionTime", c => c.Time(nullable: false, precision: 6, defaultValue: TimeSpan.Zero));
            AddColumn("helpdesk.TicketMetricEvents", "IsRunning", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.TicketMetricEvents", "IsRunning");
            DropColumn("helpdesk.TicketMetricEvents", "TransgressionTime");
        }
    }
}
