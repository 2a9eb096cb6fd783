/*
 * Entity Framework mapping that gives each failed-action notification an optional link to an
 * automation action run.
 */
using Tallarel.Helpdesk.DomainModel.Notifications.Automations;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class AutomationActionFailedNotificationConfiguration : EntityTypeConfiguration<AutomationActionFailedNotification>
    {
        public AutomationActionFailedNotificationConfiguration()
        {
            // The link is optional, so the foreign key is nullable; deleting an action run deletes
            // its notifications through cascade.
            this.HasOptional(x => x.AutomationActionRun).WithMany().WillCascadeOnDelete(true);
        }
    }
}
