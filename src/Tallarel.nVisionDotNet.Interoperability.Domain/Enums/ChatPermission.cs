/*
 * Five values numbered 0 to 4, with Full (0) as the default; the last three names alias Denied,
 * OnlySupport and Full.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Enums
{
    public enum ChatPermission
    {
        Full,
        OnlySupport,
        Denied,
        Admin,
        Read,
        Deny = Denied,
        ChatUsersWithRoles = OnlySupport,
        ChatAllUsers = Full,
    }
}
