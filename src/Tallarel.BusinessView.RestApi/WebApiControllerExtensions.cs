/*
 * Gives Web API controllers authentication and role checks over the UserIdentity stored in the
 * request's OWIN context; both role methods first call RequireAuthentication.
 */
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Extensions;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace Tallarel.BusinessView.RestApi
{
    public static class WebApiControllerExtensions
    {
        /// <summary>
        /// Throws UnauthorizedException, rather than returning false, when the request has no
        /// identity; otherwise compares the one expected role with the user's role.
        /// </summary>
        public static bool IsUserInRole(this ApiController controller, UserRoleSt expectedRoleSt)
        {
            var userIdentity = controller.RequireAuthentication();
            return expectedRoleSt == userIdentity.User.UserRoleBv;
        }

        public static UserIdentity RequireAuthentication(this ApiController controller)
        {
            var userIdentity = controller.Request.GetOwinContext().GetUserIdentity<UserIdentity>();

            if (userIdentity == null)
                throw new UnauthorizedException();

            return userIdentity;
        }

        public static UserIdentity RequireUserRole(this ApiController controller, params UserRoleSt[] acceptableRoles)
        {
            var userIdentity = controller.RequireAuthentication();

            // A role not in the list throws ForbiddenException, so an empty list rejects every
            // authenticated user.
            if (acceptableRoles.Contains(userIdentity.User.UserRoleBv) == false)
                throw new ForbiddenException();

            return userIdentity;
        }
    }
}
