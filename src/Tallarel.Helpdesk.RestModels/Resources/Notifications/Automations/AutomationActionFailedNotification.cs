/*
 * Payload for a failed automation action; it adds the required automation name to the shared
 * notification fields.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Automations
{
    public class AutomationActionFailedNotification : Notification
    {
        [Required]
        public string AutomationName { get; set; }
    }
}
