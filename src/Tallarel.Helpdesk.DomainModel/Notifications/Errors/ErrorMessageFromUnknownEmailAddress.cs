/*
 * Error notification with a fixed type and Error importance. It stores the unrecognised address as
 * plain text.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Errors
{
    public class ErrorMessageFromUnknownEmailAddress : ErrorNotification
    {
        public ErrorMessageFromUnknownEmailAddress(User recipient, string unknownEmailAddress)
            : base(NotificationType.ErrorMessageFromUnknownEmailAddress_RootAdmin, ImportanceType.Error, recipient)
        {
            UnknownEmailAddress = unknownEmailAddress;
        }

        protected ErrorMessageFromUnknownEmailAddress()
        {
        }

        public string UnknownEmailAddress { get; private set; }
    }
}
