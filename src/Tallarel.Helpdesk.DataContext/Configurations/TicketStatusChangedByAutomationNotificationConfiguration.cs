/*
 * Maps, for Entity Framework, the optional link from each status-change notification to an
 * automation run.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketStatusChangedByAutomationNotificationConfiguration : EntityTypeConfiguration<TicketStatusChangedByAutomationNotification>
    {
        public TicketStatusChangedByAutomationNotificationConfiguration()
        {
            // The run has no collection back to its notifications; deleting a run also deletes
            // every notification that references it.
            HasOptional(x => x.AutomationRun)
                .WithMany()
                .WillCascadeOnDelete(true);
        }
    }
}
