/*
 * Exposes a settable Entity Framework set of ignore-notification settings for a context to
 * implement.
 */
using System.Data.Entity;

namespace Tallarel.HelpDesk.Domain.Interface.Settings
{
    public interface IIgnoreNotificationSettingsContext
    {
        DbSet<Tallarel.Helpdesk.DomainModel.NotificationSettings.IgnoreNotificationSetting> IgnoreNotificationSettings { get; set; }
    }
}
