/*
 * Error notification with a fixed type and Error importance. It stores the address that matched
 * several users in DuplicatedEmaillAddress.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Errors
{
    public class ErrorMessageFromEmailAddressMatchingMultipleUsers : ErrorNotification
    {
        public ErrorMessageFromEmailAddressMatchingMultipleUsers(User recipient, string duplicatedEmailAddress)
            : base(NotificationType.ErrorMessageFromEmailAddressMatchingMultipleUsers_RootAdmin, ImportanceType.Error, recipient)
        {
            DuplicatedEmaillAddress = duplicatedEmailAddress;
        }

        protected ErrorMessageFromEmailAddressMatchingMultipleUsers()
        {
        }

        public string DuplicatedEmaillAddress { get; private set; }
    }
}
