/*
 * Gives every existing ticket metric event an origin row. Up adds one origin row with type 0 and
 * discriminator NullEventOrigin if it is not there yet, then points each event at it. The insert
 * comes first so the id the events receive names a row that exists.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddDefaultEventOriginForExistingTicketMetricEvents : DbMigration
    {
        public override void Up()
        {
            // The NOT EXISTS guard makes the insert do nothing when the row is already present, so
            // a rerun adds no duplicate Id. The UPDATE has no WHERE, so it also overwrites any
            // origin an event already had.
            Sql(@"INSERT INTO helpdesk.""TicketMetricEventOrigins""(""Id"", ""EventOriginType"", ""Discriminator"")
                    SELECT '719a0f73-ca33-43f9-be07-d3174827a5ae', 0, 'NullEventOrigin'
                    WHERE NOT EXISTS (SELECT 1 FROM helpdesk.""TicketMetricEventOrigins"" WHERE ""Id""='719a0f73-ca33-43f9-be07-d3174827a5ae');

                UPDATE helpdesk.""TicketMetricEvents""
                     SET ""EventOrigin_Id""='719a0f73-ca33-43f9-be07-d3174827a5ae';
                ");
        }
        
        public override void Down()
        {
        }
    }
}
