/*
 * Declares Id as the primary key of ticket visibility conditions; apart from that, conventions map
 * them.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketVisibilityConditionConfiguration : EntityTypeConfiguration<TicketVisibilityCondition>
    {
        public TicketVisibilityConditionConfiguration()
        {
            HasKey(t => t.Id);
        }
    }
}
