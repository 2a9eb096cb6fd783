/*
 * Converts the domain error for an email address that matched more than one user into its REST
 * resource. After the generic conversion, the duplicated address is carried across.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Error
{
    using RestModels.Resources.Notifications.Error;
    using DomainModel.Notifications.Errors;

    public static class ErrorMessageFromEmailAddressMatchingMultipleUsersNotificationPresenter
    {
        public static ErrorMessageFromEmailAddressMatchingMultipleUsersNotification ToRest(this ErrorMessageFromEmailAddressMatchingMultipleUsers notification)
        {
            var result = notification.ToRest<ErrorMessageFromEmailAddressMatchingMultipleUsers, ErrorMessageFromEmailAddressMatchingMultipleUsersNotification>();
            // The address is copied as is; both types use the same property name, spelling
            // included.
            result.DuplicatedEmaillAddress = notification.DuplicatedEmaillAddress;
            return result;
        }
    }
}
