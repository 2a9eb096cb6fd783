/*
 * Reads one user's permission columns by id and reshapes them into a nested per-module permissions
 * DTO. The handler projects only the needed user columns in a single query, then maps each
 * module's flag and each role setting, filling in fixed defaults where no user row was found.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Queries.GetUserPermissionsById;

/// <summary>
/// Answers GetUserPermissionsByIdQuery by querying the injected context's Users set and building a
/// UserPermissionsDto.
/// </summary>
internal sealed class GetUserPermissionsByIdQueryHandler(IInteroperabilityDbContext dbContext)
    : IQueryHandler<GetUserPermissionsByIdQuery, UserPermissionsDto>
{
    private IInteroperabilityDbContext _dbContext = dbContext;

    public async Task<UserPermissionsDto> Handle(GetUserPermissionsByIdQuery request, CancellationToken cancellationToken)
    {
        // The anonymous projection limits the SQL to these twelve columns; FirstOrDefaultAsync
        // yields null when no user has the id, which is why every read below goes through ?. and a
        // fallback.
        var permissions = await _dbContext.Users
            .Where(x => x.Id == request.Id)
            .Select(x => new
            {
                x.Modules,
                x.UserRoleHd,
                x.ChatPermission,
                x.VncEnabled,
                x.HasAccessToSmartTime,
                x.UserRoleBv,
                x.AccessDeniedToOthersUsers,
                x.AccessToContactsPage,
                x.SmartTimePrivateTimeEnabled,
                x.HasAccessToSecurityDashboard,
                x.UserRoleReport,
                x.UserRoleScript,
            })
            .FirstOrDefaultAsync(cancellationToken);

        // For a missing user the ?? fallbacks give Hidden helpdesk role, Read chat, NoAccess
        // reports and scripts, and false for the boolean switches. The SmartTime role is None
        // unless HasAccessToSmartTime is exactly true, which also guarantees permissions is
        // non-null inside the switch. There, only Janitor and Manager map, so any other UserRoleBv
        // value throws ArgumentOutOfRangeException. SubordinateProductivity is the inverse of
        // AccessDeniedToOthersUsers but is true only when a row exists and that column is false.
        return new UserPermissionsDto
        {
            Network = new ModulePermissions { Management = (permissions?.Modules).HasFlag(Common.Domain.License.NVisionModules.Network) },
            Inventory = new ModulePermissions { Management = (permissions?.Modules).HasFlag(Common.Domain.License.NVisionModules.Inventory) },
            Users = new ModulePermissions { Management = (permissions?.Modules).HasFlag(Common.Domain.License.NVisionModules.Users) },
            DataGuard = new ModulePermissions { Management = (permissions?.Modules).HasFlag(Common.Domain.License.NVisionModules.DataGuard) },
            Helpdesk = new HelpdeskModulePermissions
            {
                Management = (permissions?.Modules).HasFlag(Common.Domain.License.NVisionModules.Helpdesk),
                UserRole = permissions?.UserRoleHd ?? UserRoleHd.Hidden,
                ChatRole = permissions?.ChatPermission ?? ChatPermission.Read,
                Vnc = permissions?.VncEnabled ?? false
            },
            SmartTime = new SmartTimeModulePermissions
            {
                Management = (permissions?.Modules).HasFlag(Common.Domain.License.NVisionModules.SmartTime),
                UserRole = permissions?.HasAccessToSmartTime != true
                    ? FullUserRoleSt.None
                    : permissions.UserRoleBv switch
                    {
                        UserRoleSt.Janitor => FullUserRoleSt.Janitor,
                        UserRoleSt.Manager => FullUserRoleSt.Manager,
                        _ => throw new ArgumentOutOfRangeException(nameof(permissions.UserRoleBv), permissions.UserRoleBv.ToString())
                    },
                SubordinateProductivity = permissions?.AccessDeniedToOthersUsers == false,
                ContactsPage = permissions?.AccessToContactsPage ?? false,
                PrivateTime = permissions?.SmartTimePrivateTimeEnabled ?? false
            },
            Features = new UserPermissionsFeatures
            {
                AdminCenter = new ModulePermissions
                {
                    Management = permissions?.HasAccessToSecurityDashboard ?? false
                },
                Reports = permissions?.UserRoleReport ?? UserRoleReport.NoAccess,
                Scripts = permissions?.UserRoleScript ?? UserRoleScript.NoAccess
            }
        };
    }
}
