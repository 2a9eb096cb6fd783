/*
 * Maps the domain error for an email address with no matching user to its REST resource. The
 * unknown address is copied after the generic ToRest conversion.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Error
{
    using DomainModel.Notifications.Errors;
    using RestModels.Resources.Notifications.Error;

    public static class ErrorMessageFromUnknownEmailAddressNotificationPresenter
    {
        public static ErrorMessageFromUnknownEmailAddressNotification ToRest(this ErrorMessageFromUnknownEmailAddress notification)
        {
            var result = notification.ToRest<ErrorMessageFromUnknownEmailAddress, ErrorMessageFromUnknownEmailAddressNotification>();
            // The address string is passed through unchanged.
            result.UnknownEmailAddress = notification.UnknownEmailAddress;
            return result;
        }
    }
}
