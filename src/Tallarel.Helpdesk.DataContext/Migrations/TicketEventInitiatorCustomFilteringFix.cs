using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class TicketEventInitiatorCustomFilteringFix : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TicketEventInitiatorCustomFilteringFix));

        string IMigrationMetadata.Id
        {
            get { return "201702160857458_TicketEventInitiatorCustomFilteringFix"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        /// <inheritdoc />
        public override void Up()
        {
            DropForeignKey("helpdesk.Filters", "Initiator_Id", "helpdesk.Users");
        }
        
        /// <inheritdoc />
        public override void Down()
        {
            AddForeignKey("helpdesk.Filters", "Initiator_Id", "helpdesk.Users", "Id", cascadeDelete: true);
        }
    }
}
