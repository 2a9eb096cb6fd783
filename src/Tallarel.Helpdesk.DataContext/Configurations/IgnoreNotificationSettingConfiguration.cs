/*
 * Entity Framework mapping that makes TypeGroup a required, non-nullable column for
 * ignore-notification settings.
 */
using Tallarel.Helpdesk.DomainModel.NotificationSettings;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class IgnoreNotificationSettingConfiguration : EntityTypeConfiguration<IgnoreNotificationSetting>
    {
        public IgnoreNotificationSettingConfiguration()
        {
            // A row without a TypeGroup value fails validation before it is saved.
            Property(t => t.TypeGroup).IsRequired();
        }
    }
}
