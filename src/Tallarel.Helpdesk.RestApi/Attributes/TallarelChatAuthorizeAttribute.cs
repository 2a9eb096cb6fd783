/*
 * Authorize filter for chat endpoints that combines module configuration with the user's chat
 * permission. IsAuthorized first branches on IActiveModulesConfig.ConnectProMode, applying the
 * matching "disabled in this mode" flag. It then hands off to CheckUserIdentity for the signed-in
 * user and their ChatPermission. Every rejection throws, with Unauthorized for no user and
 * Forbidden otherwise.
 */
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Extensions;

namespace Tallarel.Helpdesk.RestApi.Attributes
{
	public class TallarelChatAuthorizeAttribute : AuthorizeAttribute
	{
		private readonly bool _requireFull;
		private readonly bool _disabledInConnectProMode;
		private readonly bool _disabledInHelpdeskModeMode;
		
		public TallarelChatAuthorizeAttribute(bool requireFull = false, bool disabledInConnectProMode = false, bool disabledInHelpdeskModeMode = false)
		{
			_requireFull = requireFull;
			_disabledInConnectProMode = disabledInConnectProMode;
			_disabledInHelpdeskModeMode = disabledInHelpdeskModeMode;
			// IsAuthorized never calls the base check, so this "Chat" value does not take part in
			// the decision.
			Roles = "Chat";
		}
		
		protected override bool IsAuthorized(HttpActionContext actionContext)
		{
			var activeModulesConfig = actionContext.Request.GetContainer().Resolve<IActiveModulesConfig>();
			// In ConnectProMode, ChatIsEnabled is not consulted; only _disabledInConnectProMode
			// can block the request before the user check.
			if (activeModulesConfig.ConnectProMode)
			{
				if (_disabledInConnectProMode)
				{
					throw new ForbiddenException("Feature not available");
				}
				return CheckUserIdentity(actionContext);
			}

			if (_disabledInHelpdeskModeMode)
			{
				throw new ForbiddenException("Feature not available");
			}
			// Outside ConnectProMode, both the helpdesk-mode flag and the chat switch must allow
			// the request.
			if (!activeModulesConfig.ChatIsEnabled)
			{
				throw new ForbiddenException("Chat is disabled");
			}
			return CheckUserIdentity(actionContext);
		}

		private bool CheckUserIdentity(HttpActionContext actionContext)
		{
			var user = actionContext.Request.GetOwinContext().GetUserIdentity<UserIdentity>();
			if (user == null)
			{
				throw new UnauthorizedException();
			}

			// With requireFull, only Full passes. Otherwise any permission except Denied passes.
			if (_requireFull)
			{
				if (user.User.ChatPermission != ChatPermission.Full)
				{
					throw new ForbiddenException("User permission denied");
				}
			}

			if (user.User.ChatPermission == ChatPermission.Denied)
			{
				throw new ForbiddenException("User permission denied");
			}

			return true;
		}
	}
}
