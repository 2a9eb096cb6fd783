/*
 * Contract for checking whether a notification type may be sent, and for reading and saving
 * notification settings by notification type group.
 */
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.NotificationSettings;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ad = Tallarel.HelpDesk.Domain.Model.Settings;

namespace Tallarel.HelpDesk.Domain.Interface.Settings
{
    public interface INotificationSettingsService
    {
        bool CanSendThisNotification(NotificationType nType);
        Task<IList<Ad.NotificationSetting>> GetNotificationSettings();
        Task SetNotificationSettings(IEnumerable<NotificationTypeGroup> ignoreNotificationSettings);
        /// <summary>
        /// This overload takes a flag for each group instead of a list of groups.
        /// </summary>
        Task SetNotificationSettings(IDictionary<NotificationTypeGroup, bool> settings);
    }
}
