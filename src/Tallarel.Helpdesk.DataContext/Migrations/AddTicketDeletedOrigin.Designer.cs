using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddTicketDeletedOrigin : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddTicketDeletedOrigin));

        public override void Up()
        {
            AddColumn("helpdesk.TicketMetricEventOrigins", "TicketDeletedEvent_Id", c => c.Guid());
            CreateIndex("helpdesk.TicketMetricEventOrigins", "TicketDeletedEvent_Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketDeletedEvent_Id", "helpdesk.TicketEvents", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketDeletedEvent_Id", "helpdesk.TicketEvents");
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "TicketDeletedEvent_Id" });
            DropColumn("helpdesk.TicketMetricEventOrigins", "TicketDeletedEvent_Id");
        }

        string IMigrationMetadata.Id
        {
            get { return "201710271329334_AddTicketDeletedOrigin"; }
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
