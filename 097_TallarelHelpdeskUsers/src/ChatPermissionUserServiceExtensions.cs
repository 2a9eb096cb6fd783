using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users
{
    public static class ChatPermissionUserServiceExtensions
    {
        /// <summary>
        /// A user whose chat permission is Deny, or an administrator limited to MessagesToSections,
        /// cannot be added; everyone else can, and groupOwner plays no part in the check.
        /// </summary>
        public static bool CanBeAddedToGroup(this User user, User groupOwner)
        {
            if (user.ChatPermission == ChatPermission.Deny)
            {
                return false;
            }

            // An administrator is not able to send a new message to the super administrator.
            // As a result, the super administrator is in charge of adding new users to the group.
            if (user.UserRoleHd == UserRoleHd.Admin
                && user.ChatPermission == ChatPermission.MessagesToSections)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only for an administrator whose chat permission is MessagesToSections, the same
        /// pair that CanBeAddedToGroup rejects.
        /// </summary>
        public static bool OnlyAccessToSupport(this User identityUser)
        {
            return identityUser.UserRoleHd == UserRoleHd.Admin 
                   && identityUser.ChatPermission == ChatPermission.MessagesToSections;
        }

        /// <summary>
        /// Only a Deny permission blocks receiving; the receiver is read with Get, so a deleted
        /// user is looked up the same way as in IUserService.Get.
        /// </summary>
        public static bool CanReceiveAnnotation(
            this IUserService userService,
            int receiverId)
        {
            var receiver = userService.Get(receiverId);

            if (receiver.ChatPermission == ChatPermission.Deny)
            {
                return false;
            }

            return true;
        }
        
        public static bool CanReceiveAnnotation(this User user)
        {
            if (user.ChatPermission == ChatPermission.Deny)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rules are checked in order: Deny on either side blocks, then a MessagesToSections user
        /// may not write to an administrator, and an administrator may not write to a
        /// MessagesToSections user.
        /// </summary>
        public static bool CanSendMessageToReceiver(
            this IUserService userService,
            int receiverId,
            int senderId)
        {
            var receiver = userService.Get(receiverId);
            var sender = userService.Get(senderId);

            if (receiver.ChatPermission == ChatPermission.Deny
                || sender.ChatPermission == ChatPermission.Deny)
            {
                return false;
            }

            // A MessagesToSections sender is blocked only towards administrators; other receivers
            // fall through to true.
            if (sender.ChatPermission == ChatPermission.MessagesToSections
                && receiver.UserRoleHd == UserRoleHd.Admin)
            {
                return false;
            }

            if (receiver.ChatPermission == ChatPermission.MessagesToSections
                && sender.UserRoleHd == UserRoleHd.Admin)
            {
                return false;
            }

            return true;
        }
    }
}
