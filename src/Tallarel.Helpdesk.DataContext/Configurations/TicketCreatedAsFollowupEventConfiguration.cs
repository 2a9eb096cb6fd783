/*
 * Declares no mappings, so the follow-up event entity is configured only by conventions and by its
 * base type's configuration.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketCreatedAsFollowupEventConfiguration : EntityTypeConfiguration<TicketCreatedAsFollowupEvent>
    {

    }
}
