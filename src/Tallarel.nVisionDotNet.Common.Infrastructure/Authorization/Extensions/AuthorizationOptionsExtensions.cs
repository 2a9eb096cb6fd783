/*
 * Registers two authorization policies, each requiring an authenticated user plus a
 * ProgramModeAuthorizationRequirement for one program mode. ProgramModeAuthorizationHandler then
 * satisfies that requirement only when the application's current mode matches.
 */
using Tallarel.nVisionDotNet.Common.App.Context;
using Microsoft.AspNetCore.Authorization;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Extensions;

public static class AuthorizationOptionsExtensions
{
    public static void ConfigureCommonAuthorization(
        this AuthorizationOptions options)
    {
        options.AddPolicy(CommonPolicy.NVisionMode, p =>
        {
            // Both conditions must pass, so an authenticated user is still denied while the
            // application runs in the other mode.
            p.RequireAuthenticatedUser();
            p.AddRequirements(new ProgramModeAuthorizationRequirement(ProgramMode.NVision));
        });

        options.AddPolicy(CommonPolicy.ConnectProMode, p =>
        {
            p.RequireAuthenticatedUser();
            p.AddRequirements(new ProgramModeAuthorizationRequirement(ProgramMode.ConnectPro));
        });
    }
}
