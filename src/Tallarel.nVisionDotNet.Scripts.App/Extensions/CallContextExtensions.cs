/*
 * Maps the caller's roles to one script role, checking from highest to lowest: a caller with both
 * ScriptAdmin and ScriptOperator gets Admin, and a caller with neither gets User.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Context;

using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;

namespace Tallarel.nVisionDotNet.Scripts.App.Extensions;

public static class CallContextExtensions
{
	public static UserRoleScript GetUserRoleScript(this CallContext callContext)
	{
		if (callContext.HasRole("ScriptAdmin")) return UserRoleScript.Admin;

		if (callContext.HasRole("ScriptOperator")) return UserRoleScript.Operator;

		return UserRoleScript.User;
	}
}
