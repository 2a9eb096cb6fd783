/*
 * Web API authorize filter that requires a signed-in helpdesk user whose role is one of the roles
 * passed in; an empty list admits any signed-in user.
 */
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Extensions;

namespace Tallarel.Helpdesk.RestApi.Attributes
{
	public class TallarelAuthorizeAttribute : AuthorizeAttribute
	{
		private readonly UserRoleHd[] _acceptableRoles;
		
		public TallarelAuthorizeAttribute(params UserRoleHd[] acceptableRoles)
		{
			this._acceptableRoles = acceptableRoles;
			if (_acceptableRoles.Any())
			{
				// The enum names are joined, so (Admin, X) becomes "Admin,X". IsAuthorized does
				// not call the base check, so this string does not decide access.
				Roles = string.Join(",", _acceptableRoles);
			}
		}

		protected override bool IsAuthorized(HttpActionContext actionContext)
		{
			var user = actionContext.Request.GetOwinContext().GetUserIdentity<UserIdentity>();
			if (user == null)
			{
				throw new UnauthorizedException();
			}
			// Failures throw Unauthorized or Forbidden instead of returning false, so this method
			// only ever returns true.
			if (_acceptableRoles.Any() && !_acceptableRoles.Contains(user.User.UserRoleHd))
			{
				throw new ForbiddenException();
			}
			return true;
		}
	}
}
