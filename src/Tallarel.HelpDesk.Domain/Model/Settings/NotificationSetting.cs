/*
 * Whether notifications of one type group are switched on.
 */
using Tallarel.Helpdesk.DomainModel.NotificationSettings;

namespace Tallarel.HelpDesk.Domain.Model.Settings;

public class NotificationSetting
{
    public bool IsActive { get; set; }

    public NotificationTypeGroup TypeGroup { get; set; }
}
