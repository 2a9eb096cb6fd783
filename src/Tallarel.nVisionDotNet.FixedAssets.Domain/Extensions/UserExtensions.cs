/*
 * Helpers over user data: one splits a comma-separated email string into trimmed addresses, one
 * checks whether a help-desk role allows absences, and one decides whether a user may see a fixed
 * asset. The asset check works in two stages: the role switch settles most roles at once, and only
 * managers with the lifecycle module go on to department and responsible-user checks.
 */
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;

namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Extensions;

public static class UserExtensions
{
    public static IEnumerable<string> ListAdditionalEmails(this string emails)
    {
        if (string.IsNullOrEmpty(emails))
            yield break;

        // A whitespace-only entry survives this split and comes out as an empty string after
        // trimming; "a@x, b@y" yields "a@x" and "b@y".
        var values = emails.Split(",", StringSplitOptions.RemoveEmptyEntries);
        foreach (var value in values)
        {
            yield return value.Trim();
        }
    }

    public static bool CanHasAbsence(this UserRoleHd role)
    {
        return role is not UserRoleHd.Deny;
    }

    /// <summary>
    ///     returns whether the specific user has rights assigned to the asset based on its department and ResponsibleUser.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static bool HasAccessToAsset(
        this User user,
        int? assetDepartmentId,
        int? responsibleUserId)
    {
        switch (user.UserRoleNv)
        {
            // This guarded case must stay above the next one, or managers with the module would be
            // caught there and limited to their own assets.
            case UserRoleNv.Manager when user.Modules.HasFlag(NVisionModules.AssetLifecycleManagement):
                break;
            case UserRoleNv.UserDeny or UserRoleNv.Manager:
                return user.Id == responsibleUserId;
            case UserRoleNv.Sd:
                return true;
            default:
                throw new ArgumentOutOfRangeException($"Unexpected user role: {user.UserRoleNv}");
        }
        
        // Order of checks: all-department access, then a department grant (skipped when the asset
        // has no department), then the responsible user.
        if (user.HasAccessToAllDepartments)
            return true;
        
        if (assetDepartmentId.HasValue && user.HasAccessToDepartments.Any(x => x.DepartmentId == assetDepartmentId.Value))
            return true;

        return user.Id == responsibleUserId;
    }
}
