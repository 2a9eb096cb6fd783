/*
 * Registers two role-based policies, each requiring an authenticated user: an admin policy for
 * ReportAdmin only, and an operator policy for either role.
 */
using Microsoft.AspNetCore.Authorization;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.Authorization.Extensions;

public static class AuthorizationOptionsExtensions
{
    public static void ConfigureAuthorization(this AuthorizationOptions options)
    {
        options.AddPolicy(Policy.ReportAdmin, p =>
        {
            p.RequireAuthenticatedUser();
            p.RequireRole(["ReportAdmin"]);
        });

        options.AddPolicy(Policy.ReportOperator, p =>
        {
            p.RequireAuthenticatedUser();
            // RequireRole passes when the user holds any one listed role, so ReportAdmin users
            // also satisfy the operator policy.
            p.RequireRole(["ReportAdmin", "ReportOperator"]);
        });
    }
}
