using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users
{
    public static class ChatPermissionUserServiceExtensions
    {
        /// <summary>
        /// A user whose chat permission is Denied, or an administrator limited to OnlySupport,
        /// cannot be added; everyone else can, and groupOwner plays no part in the check.
        /// </summary>
        public static bool CanBeAddedToGroup(this User user, User groupOwner)
        {
            if (user.ChatPermission == ChatPermission.Denied)
            {
                return false;
            }

            // An administrator is not able to send a new message to the super administrator.
            // As a result, the super administrator is in charge of adding new users to the group.
            if (user.UserRoleHd == UserRoleHd.Admin
                && user.ChatPermission == ChatPermission.OnlySupport)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only for an administrator whose chat permission is OnlySupport, the same
        /// pair that CanBeAddedToGroup rejects.
        /// </summary>
        public static bool OnlyAccessToSupport(this User identityUser)
        {
            return identityUser.UserRoleHd == UserRoleHd.Admin 
                   && identityUser.ChatPermission == ChatPermission.OnlySupport;
        }

        /// <summary>
        /// Only a Denied permission blocks receiving; the receiver is read with Get, so a deleted
        /// user is looked up the same way as in IUserService.Get.
        /// </summary>
        public static bool CanReceiveAnnotation(
            this IUserService userService,
            int receiverId)
        {
            var receiver = userService.Get(receiverId);

            if (receiver.ChatPermission == ChatPermission.Denied)
            {
                return false;
            }

            return true;
        }
        
        public static bool CanReceiveAnnotation(this User user)
        {
            if (user.ChatPermission == ChatPermission.Denied)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rules are checked in order: Denied on either side blocks, then an OnlySupport user
        /// may not write to an administrator, and an administrator may not write to an
        /// OnlySupport user.
        /// </summary>
        public static bool CanSendMessageToReceiver(
            this IUserService userService,
            int receiverId,
            int senderId)
        {
            var receiver = userService.Get(receiverId);
            var sender = userService.Get(senderId);

            if (receiver.ChatPermission == ChatPermission.Denied
                || sender.ChatPermission == ChatPermission.Denied)
            {
                return false;
            }

            // An OnlySupport sender is blocked only towards administrators; other receivers
            // fall through to true.
            if (sender.ChatPermission == ChatPermission.OnlySupport
                && receiver.UserRoleHd == UserRoleHd.Admin)
            {
                return false;
            }

            if (receiver.ChatPermission == ChatPermission.OnlySupport
                && sender.UserRoleHd == UserRoleHd.Admin)
            {
                return false;
            }

            return true;
        }
    }
}
