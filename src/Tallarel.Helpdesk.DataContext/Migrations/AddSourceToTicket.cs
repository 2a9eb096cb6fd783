using System;
using System.Data.Entity.Migrations;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
    
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddSourceToTicket : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("helpdesk.Tickets", "Source", c => c.Int(nullable: false, defaultValue: 0));

            Sql(@"
                UPDATE helpdesk.""Tickets"" SET
                  ""Source"" = 1 -- Mail
                WHERE ""Id"" IN (
                  SELECT DISTINCT(te.""Ticket_Id"")
                  FROM helpdesk.""EmailStamps"" es
                  INNER JOIN helpdesk.""TicketEvents"" te ON es.""TicketEvent_Id"" = te.""Id""
                  WHERE
                    es.""Direction"" = 0 AND -- Incoming
                    te.""Type"" = 0 -- Created
                )
            ");
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Tickets", "Source");
        }

        string IMigrationMetadata.Id
        {
            get { return "201702011307362_AddSourceToTicket"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddSourceToTicket));
    }
}
