/*
 * Produces the REST notification for a message that came from a disabled or not activated user.
 * The generic conversion is followed by adding that user and that user's email address.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Error
{
    using DomainModel.Notifications.Errors;
    using HelpDesk.Domain.Model.Users.Rest;
    using RestModels.Resources.Notifications.Error;

    public static class ErrorMessageFromDisabledOrNotActivatedUserNotificationPresenter
    {
        public static ErrorMessageFromDisabledOrNotActivatedUserNotification ToRest(this ErrorMessageFromDisabledOrNotActivatedUser notification)
        {
            var result = notification.ToRest<ErrorMessageFromDisabledOrNotActivatedUser, ErrorMessageFromDisabledOrNotActivatedUserNotification>();
            result.DisabledOrNotActivatedUser = notification.DisabledOrNotActivatedUser.ToRest();
            // EmailAddress is taken from the same user object, so it always equals that user's
            // Email at the moment of conversion.
            result.EmailAddress = notification.DisabledOrNotActivatedUser.Email;
            return result;
        }
    }
}
