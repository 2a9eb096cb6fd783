/*
 * Entity Framework mapping that gives ticket notifications an optional link to an automation run.
 */
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketNotificationWithAutomationRunConfiguration : EntityTypeConfiguration<TicketNotification>
    {
        public TicketNotificationWithAutomationRunConfiguration()
        {
            // Deleting an automation run deletes the ticket notifications linked to it through
            // cascade.
            this.HasOptional(x => x.AutomationRun).WithMany().WillCascadeOnDelete(true);
        }
    }
}
