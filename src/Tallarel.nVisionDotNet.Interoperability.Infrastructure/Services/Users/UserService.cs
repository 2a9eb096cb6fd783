/*
 * Resolves a user id from a session id through the database function public.get_session_user_id.
 * It also builds ASP.NET role claims for a user from one projected row of the Users set, one
 * mapping block per kind of role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Interoperability.App;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Services;
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Services.Users;

internal sealed class UserService(IInteroperabilityDbContext dbContext) : IUserService
{
    public async Task<int?> GetUserIdBySessionIdAsync(string sessionId)
    {
        // Interpolation makes this a FormattableString, so EF Core sends sessionId as a parameter.
        // The column is aliased "Value" because scalar SqlQuery reads that name. A null function
        // result gives null.
        return await dbContext.SqlQuery<int?>($"select public.get_session_user_id({sessionId}) as \"Value\"").SingleOrDefaultAsync();
    }

    public async Task<List<Claim>> GetUserClaimRolesAsync(int userId)
    {
        List<Claim> userRoles = [];

        // Only the role columns are projected. If no user matches, user is null and the department
        // check and the three plain switches add nothing.
        var user = await dbContext.Users.Where(x => x.Id == userId)
            .Select(x => new { x.Modules, x.UserRoleHd, x.UserRoleBv, x.ChatPermission, x.UserRoleReport, x.UserRoleScript, x.HasAccessToAllDepartments })
            .FirstOrDefaultAsync();

        if (user?.HasAccessToAllDepartments == true)
        {
            userRoles.Add(new Claim(ClaimTypes.Role, "AccessToAllDepartments"));
        }

        // The report and script switches each add at most one claim; any other value, including
        // null, adds none.
        switch (user?.UserRoleReport)
        {
            case UserRoleReport.ReportAdmin:
                userRoles.Add(new Claim(ClaimTypes.Role, "ReportAdmin"));
                break;
            case UserRoleReport.ReportOperator:
                userRoles.Add(new Claim(ClaimTypes.Role, "ReportOperator"));
                break;
        }

        switch (user?.UserRoleScript)
        {
            case UserRoleScript.ScriptAdmin:
                userRoles.Add(new Claim(ClaimTypes.Role, "ScriptAdmin"));
                break;
            case UserRoleScript.ScriptOperator:
                userRoles.Add(new Claim(ClaimTypes.Role, "ScriptOperator"));
                break;
        }

        // Help desk roles apply only when Modules carries the HelpDesk flag. Inside that block,
        // any value other than HdStaff or HdAdmin, including null, gives HdEndUser.
        if (NVisionModulesExtensions.HasFlag(user?.Modules, NVisionModules.HelpDesk))
        {
            switch (user?.UserRoleHd)
            {
                case UserRoleHd.HdStaff:
                    userRoles.Add(new Claim(ClaimTypes.Role, "HdStaff"));
                    break;
                case UserRoleHd.HdAdmin:
                    userRoles.Add(new Claim(ClaimTypes.Role, "HdAdmin"));
                    break;
                default:
                    userRoles.Add(new Claim(ClaimTypes.Role, "HdEndUser"));
                    break;
            }
        }

        if (NVisionModulesExtensions.HasFlag(user?.Modules, NVisionModules.SoftwareTickets))
        {
            // The software tickets role is read from UserRoleBv and compared with UserRoleSt
            // values: StAdmin gives StAdmin, and anything else gives StEndUser.
            switch (user?.UserRoleBv)
            {
                case UserRoleSt.StAdmin:
                    userRoles.Add(new Claim(ClaimTypes.Role, "StAdmin"));
                    break;
                default:
                    userRoles.Add(new Claim(ClaimTypes.Role, "StEndUser"));
                    break;
            }
        }

        // ChatAllUsers maps to ChatFullAccess and ChatUsersWithRoles to ChatWithStaffs; other
        // values add no chat claim.
        switch (user?.ChatPermission)
        {
            case ChatPermission.ChatAllUsers:
                userRoles.Add(new Claim(ClaimTypes.Role, "ChatFullAccess"));
                break;
            case ChatPermission.ChatUsersWithRoles:
                userRoles.Add(new Claim(ClaimTypes.Role, "ChatWithStaffs"));
                break;
        }


        // Claim order follows the checks above. For example, a ReportAdmin whose Modules carries
        // HelpDesk and whose UserRoleHd is null gets ReportAdmin and then HdEndUser.
        return userRoles;
    }
}
