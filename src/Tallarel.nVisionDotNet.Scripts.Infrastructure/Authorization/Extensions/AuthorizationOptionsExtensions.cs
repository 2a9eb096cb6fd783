/*
 * Registers the two script authorization policies named in Policy, each requiring an authenticated
 * user with a matching role.
 */
using Microsoft.AspNetCore.Authorization;


namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.Authorization.Extensions;

public static class AuthorizationOptionsExtensions
{
    public static void ConfigureAuthorization(this AuthorizationOptions options)
    {
        options.AddPolicy(
            Policy.ScriptAdmin,
            p =>
            {
                p.RequireAuthenticatedUser();
                p.RequireRole("ScriptAdmin");
            }
        );

        options.AddPolicy(
            Policy.ScriptOperator,
            p =>
            {
                p.RequireAuthenticatedUser();
                // Listing both roles means any one suffices, so ScriptAdmin users also pass
                // ScriptOperator checks.
                p.RequireRole("ScriptAdmin", "ScriptOperator");
            }
        );
    }
}
