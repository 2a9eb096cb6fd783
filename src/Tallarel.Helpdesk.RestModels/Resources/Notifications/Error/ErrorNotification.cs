/*
 * Three error payloads, each adding the email address involved, with the disabled or not activated
 * case also carrying the matching user. Notification registers all three only under discriminator
 * values ending in _RootAdmin.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Error
{
    public class ErrorMessageFromUnknownEmailAddressNotification : Notification
    {
        [Required]
        public string UnknownEmailAddress { get; set; }
    }

    public class ErrorMessageFromEmailAddressMatchingMultipleUsersNotification : Notification
    {
        [Required]
        public string DuplicatedEmaillAddress { get; set; }
    }

    public class ErrorMessageFromDisabledOrNotActivatedUserNotification : Notification
    {
        [Required]
        public HelpDesk.Domain.Model.Users.Rest.User DisabledOrNotActivatedUser { get; set; }

        [Required]
        public string EmailAddress { get; set; }
    }
}
