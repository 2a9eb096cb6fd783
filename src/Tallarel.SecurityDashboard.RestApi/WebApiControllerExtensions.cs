/*
 * Controller helpers that read identities from the OWIN context and stop the request when they are
 * missing. UnauthorizedException is thrown when no usable identity exists, and ForbiddenException
 * when the user lacks the role. RequireUserRole builds on RequireAuthentication, so authentication
 * is always checked before roles.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Tallarel.Core.Domain.Model.Users.SecurityDashboard;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Extensions;

namespace Tallarel.SecurityDashboard.RestApi
{
	public static class WebApiControllerExtensions
	{
		public static UserIdentity RequireAuthentication(this ApiController controller)
		{
			// The identity is requested as the concrete UserIdentity type.
			var userIdentity = controller.Request.GetOwinContext().GetUserIdentity<UserIdentity>();

			if (userIdentity == null)
			{
				throw new UnauthorizedException();
			}

			return userIdentity;
		}

		public static ISharedDashboardIdentity RequireSharedDashboardAuthentication(this ApiController controller)
		{
			// This key string must match, character for character, the key used when the identity
			// is stored in the context. An identity whose Session is null counts as absent.
			var sharedDashboardIdentity = controller.Request.GetOwinContext().Get<SharedDashboardIdentity>("shareddashboardsesion");
			if (sharedDashboardIdentity?.Session == null)
			{
				throw new UnauthorizedException();
			}

			return sharedDashboardIdentity;
		}


		public static AuthenticationInfo RequireSharedDashboardOrUserAuthentication(this ApiController controller)
		{
			var sharedDashboardIdentity = controller.Request.GetOwinContext().Get<SharedDashboardIdentity>("shareddashboardsesion");
			var userIdentity = controller.Request.GetOwinContext().GetUserIdentity<UserIdentity>();

			// Either identity on its own is enough. If a user is present, a shared identity with a
			// null Session is still passed through.
			if ((sharedDashboardIdentity == null || sharedDashboardIdentity.Session == null) && userIdentity == null)
			{
				throw new UnauthorizedException();
			}

			// Either member of the result may be null, so callers must check which identity they
			// received.
			return new AuthenticationInfo(userIdentity, sharedDashboardIdentity);
		}

		public static UserIdentity RequireUserRole(this ApiController controller, params UserRoleSd[] acceptableRoles)
		{
			var user = controller.RequireAuthentication();

			// Both conditions must hold. If acceptableRoles is empty, every authenticated user
			// gets ForbiddenException.
			if (acceptableRoles.Contains(user.User.UserRoleSd) && user.User.HasAccessToSecurityDashboard)
			{
				return user;
			}

			throw new ForbiddenException();
		}
	}
}
