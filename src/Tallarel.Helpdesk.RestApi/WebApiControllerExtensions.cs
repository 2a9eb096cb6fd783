/*
 * Extension methods on ApiController that read the caller's UserIdentity from the request's OWIN
 * context and turn it into access decisions. The Require methods throw UnauthorizedException when
 * no identity is present and ForbiddenException when a chat permission, role or VNC check fails.
 * The other methods report state instead: the identity itself, the end-user id, whether chat is
 * limited to support, or the chat mode, which combines the user's permission with
 * IActiveModulesConfig resolved from the request's container.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.RestApi.Models.Chat;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Extensions;
namespace Tallarel.Helpdesk.RestApi
{
    internal static class WebApiControllerExtensions
    {
        /// <summary>
        /// Unlike the Require methods, this returns null for an unauthenticated request instead of
        /// throwing.
        /// </summary>
        public static UserIdentity Authentication(
            this ApiController controller)
        {
            return
                controller.Request
                          .GetOwinContext()
                          .Get<UserIdentity>("user");
        }

        public static UserIdentity RequireAuthentication(
            this ApiController controller)
        {
            var user = controller.Request.GetOwinContext().GetUserIdentity<UserIdentity>();
            if (user == null)
            {
                throw new UnauthorizedException();
            }
            return user;
        }

        internal static UserIdentity RequireChatAuthentication(
            this ApiController controller, bool requireFull = false)
        {
            var user = controller.Request.GetOwinContext().GetUserIdentity<UserIdentity>();
            if (user == null)
            {
                throw new UnauthorizedException();
            }
            // With requireFull, an OnlySupport user is rejected here; without it, only Denied
            // users are rejected below.
            if (requireFull && user.User.ChatPermission != ChatPermission.Full)
            {
                throw new ForbiddenException("User permission denied");
            }
            // Denied is rejected whether or not requireFull is set.
            if (user.User.ChatPermission == ChatPermission.Denied)
            {
                throw new ForbiddenException("User permission denied");
            }
            return user;
        }

        /// <summary>
        /// Throws for an unauthenticated request, so false always means an authenticated user
        /// without the OnlySupport permission.
        /// </summary>
        internal static bool HasOnlySupport(
            this ApiController controller)
        {
            var user = controller.Request.GetOwinContext().GetUserIdentity<UserIdentity>();
            if (user == null)
            {
                throw new UnauthorizedException();
            }
            if (user.User.ChatPermission == ChatPermission.OnlySupport)
            {
                return true;
            }
            return false;
        }

        internal static bool ConnectProMode(this ApiController controller)
        {
            return controller.Request.GetContainer().Resolve<IActiveModulesConfig>().ConnectProMode;
        }

        /// <summary>
        /// The identity check comes first, so an unauthenticated request throws even when
        /// ConnectProMode would otherwise decide the mode.
        /// </summary>
        internal static ChatMode GetChatMode(this ApiController controller)
        {
            var user = controller.Request.GetOwinContext().GetUserIdentity<UserIdentity>();

            if (user == null)
            {
                throw new UnauthorizedException();
            }

            // ConnectProMode takes precedence over ChatIsEnabled, so OnlyRooms is returned even
            // when chat is disabled.
            if (ConnectProMode(controller))
            {
                return ChatMode.OnlyRooms;
            }

            if (!controller.Request.GetContainer().Resolve<IActiveModulesConfig>().ChatIsEnabled)
            {
                return ChatMode.Off;
            }
            
            if (user.User.ChatPermission == ChatPermission.OnlySupport)
            {
                return ChatMode.OnlySupport;
            }

            return ChatMode.Full;

        }

        /// <summary>
        /// Calling this with no roles always throws ForbiddenException, because Contains on an
        /// empty array is false.
        /// </summary>
        internal static UserIdentity RequireUserRole(
            this ApiController controller,
            params UserRoleHd[] acceptableRoles)
        {
            var user = RequireAuthentication(controller);
            if (!acceptableRoles.Contains(user.User.UserRoleHd))
            {
                throw new ForbiddenException();
            }
            return user;
        }
        
        public static UserIdentity RequireUserRoleAndVncEnabled(
            this ApiController controller,
            params UserRoleHd[] acceptableRoles)
        {
            var user = RequireAuthentication(controller);
            if (!acceptableRoles.Contains(user.User.UserRoleHd))
            {
                throw new ForbiddenException();
            }
            // The role check runs first, so a user with VNC enabled but the wrong role is still
            // rejected.
            if (!user.User.VncEnabled)
            {
                throw new ForbiddenException();
            }
            return user;
        }

        /// <summary>
        /// Never throws: returns null both for unauthenticated callers and for authenticated users
        /// whose role is not EndUser.
        /// </summary>
        public static int? GetEndUserId(this ApiController controller)
        {
            var user = controller.Authentication();
            if (user != null && user.User.UserRoleHd == UserRoleHd.EndUser)
            {
                return user.User.Id;
            }
            return null;
        }

    }
}
