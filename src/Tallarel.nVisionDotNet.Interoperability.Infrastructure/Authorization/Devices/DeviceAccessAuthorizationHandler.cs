/*
 * Grants the DeviceAccess requirement when the current user may reach the device named by the
 * route value "id". A user with access to all departments succeeds at once. Otherwise the id is
 * parsed from the route, and the user succeeds if that id is their remote access device in Users
 * or if a UserDevicePermissions row links the user to that host. When no check matches, the
 * handler returns without calling Fail, so the requirement stays unmet unless another handler
 * meets it.
 */
using System.Globalization;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Interoperability.App;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.NVisionPublic;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Authorization.Devices;

public sealed class DeviceAccessRequirement : IAuthorizationRequirement
{
    public const string RouteValueName = "id";
}

public sealed class DeviceAccessAuthorizationHandler(
    IInteroperabilityDbContext dbContext,
    INVisionPublicDbContext nVisionPublicDbContext)
    : AuthorizationHandler<DeviceAccessRequirement>
{
    private readonly INVisionPublicDbContext _nVisionPublicDbContext = nVisionPublicDbContext;
    private readonly IInteroperabilityDbContext _dbContext = dbContext;

    protected override async Task HandleRequirementAsync(
        AuthorizationHandlerContext context,
        DeviceAccessRequirement requirement)
    {
        // Only HTTP request resources are evaluated; for any other resource the requirement is
        // left unmet.
        if (context.Resource is not HttpContext httpContext)
        {
            return;
        }

        var user = context.User;
        var userId = user.GetUserId();
        // This check runs before the route id is read, so such users pass even on routes that
        // carry no numeric id.
        if (httpContext.User.HasAccessToAllDepartments())
        {
            context.Succeed(requirement);
            return;
        }

        if (!TryGetDeviceId(context, out var deviceId))
        {
            return;
        }

        if (await _dbContext.Users.AnyAsync(p => p.Id == userId && p.UserRemoteAccessDeviceId == deviceId))
        {
            context.Succeed(requirement);
            return;
        }

        if (await _nVisionPublicDbContext.UserDevicePermissions.AnyAsync(
                p => p.UserId == userId && p.HostId == deviceId))
        {
            context.Succeed(requirement);
        }
    }

    private static bool TryGetDeviceId(
        AuthorizationHandlerContext context,
        out int deviceId)
    {
        deviceId = 0;
        if (context.Resource is not HttpContext httpContext)
        {
            return false;
        }

        if (!httpContext.Request.RouteValues.TryGetValue(DeviceAccessRequirement.RouteValueName, out var rawRouteValue) || rawRouteValue is null)
        {
            return false;
        }

        // Parsing is culture-invariant: a route value of "42" yields 42 and true, while "abc" or
        // "" yields false and the requirement stays unmet.
        return int.TryParse(rawRouteValue.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out deviceId);
    }
}
