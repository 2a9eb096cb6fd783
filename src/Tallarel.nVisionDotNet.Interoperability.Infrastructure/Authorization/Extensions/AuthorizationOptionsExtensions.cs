/*
 * Registers two named policies. "Admin" requires an authenticated user in either the HdAdmin or
 * the StAdmin role. "DeviceAccess" requires an authenticated user plus the DeviceAccessRequirement
 * that DeviceAccessAuthorizationHandler handles.
 */
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.Authorization.Devices;
using Microsoft.AspNetCore.Authorization;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Authorization.Extensions;

public static class AuthorizationOptionsExtensions
{
    public static void ConfigureAuthorization(this AuthorizationOptions options)
    {
        options.AddPolicy("Admin", p =>
        {
            p.RequireAuthenticatedUser();
            p.RequireRole("HdAdmin", "StAdmin");
        });
        options.AddPolicy("DeviceAccess", p =>
        {
            p.RequireAuthenticatedUser();
            p.AddRequirements(new DeviceAccessRequirement());
        });
    }
}
