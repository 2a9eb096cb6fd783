/*
 * Error notification with a fixed type and Error importance. It keeps the user who is disabled or
 * not activated in DisabledOrNotActivatedUser.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Errors
{
    public class ErrorMessageFromDisabledOrNotActivatedUser : ErrorNotification
    {
        public ErrorMessageFromDisabledOrNotActivatedUser(User recipient, User disabledOrNotActivatedUser)
            : base(NotificationType.ErrorMessageFromDisabledOrNotActivatedUser_RootAdmin, ImportanceType.Error, recipient)
        {
            DisabledOrNotActivatedUser = disabledOrNotActivatedUser;
        }

        protected ErrorMessageFromDisabledOrNotActivatedUser()
        {
        }

        public virtual User DisabledOrNotActivatedUser { get; private set; }
    }
}
