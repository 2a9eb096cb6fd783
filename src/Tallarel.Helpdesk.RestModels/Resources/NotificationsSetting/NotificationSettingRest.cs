/*
 * Maps a domain NotificationSetting to a REST shape holding its type group and active flag, and
 * defines a request that lists groups to ignore.
 */
using Tallarel.Helpdesk.DomainModel.NotificationSettings;
using Tallarel.HelpDesk.Domain.Model.Settings;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.NotificationsSetting
{
    public class NotificationSettingRest
    {
        public NotificationTypeGroup Group { get; set; }

        public bool IsActive { get; set; }
    }

    public static class NotificationSettingRestExtensions
    {
        /// <summary>
        /// Copies IsActive and TypeGroup one to one; entity must not be null, since its members are
        /// read directly.
        /// </summary>
        public static NotificationSettingRest ToRest(this NotificationSetting entity)
        {
            return new NotificationSettingRest()
            {
                IsActive = entity.IsActive,
                Group = entity.TypeGroup
            };
        }
    }

    public class IgnoreNotificationSettingRest
    {
        [Required]
        public IEnumerable<NotificationTypeGroup> GroupNames { get; set; }
    }
}
