namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddTicketDeletedOnSLANotification : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddTicketDeletedOnSLANotification));
        
        internal const string FillFieldTicketDeletedOnCreation = @"
        WITH nT as (
            SELECT t.""DisplayId"", t.""Deleted""
            FROM helpdesk.""Tickets"" t
        )
        UPDATE helpdesk.""Notifications""
        SET ""MetricOverRunNotification_TicketDeleted"" = nt.""Deleted""
        FROM nT
        WHERE (""MetricOverRunNotification_TicketDisplayId"" is not null) and ""MetricOverRunNotification_TicketDisplayId"" = nt.""DisplayId"";";
        public override void Up()
        {
            AddColumn("helpdesk.Notifications", "MetricOverRunNotification_TicketDeleted", c => c.Boolean());
            Sql(FillFieldTicketDeletedOnCreation);
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Notifications", "MetricOverRunNotification_TicketDeleted");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201705020635044_AddTicketDeletedOnSLANotification"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
