/*
 * Makes deleting a TicketAutomationActionFailed event also delete its AutomationActionRunErrors;
 * the relation is optional, so an error row may have no event.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.DataContext.Configurations.Tickets
{
    public class TicketAutomationActionFailedConfiguration : EntityTypeConfiguration<TicketAutomationActionFailed>
    {
        public TicketAutomationActionFailedConfiguration()
        {
            this.HasMany(x => x.AutomationActionRunErrors).WithOptional().WillCascadeOnDelete(true);
        }
    }
}
