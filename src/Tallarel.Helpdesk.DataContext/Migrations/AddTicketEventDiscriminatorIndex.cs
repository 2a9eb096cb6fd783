/*
 * Indexes the Discriminator column of helpdesk.TicketEvents; Down drops it by the same column, so
 * the derived index name matches.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddTicketEventDiscriminatorIndex : DbMigration
    {
        public override void Up()
        {
            CreateIndex("helpdesk.TicketEvents", "Discriminator");
        }

        public override void Down()
        {
            DropIndex("helpdesk.TicketEvents", new[] { "Discriminator" });
        }
    }
}
