/*
 * Admin (0) is the default. Deny, Viewer and NotSet all equal NoAccess (2), and code cannot tell
 * them apart from it.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Enums
{
    public enum UserRoleReport
    {
        Admin,
        Operator,
        NoAccess,
        Reserved1,
        Deny = NoAccess,
        Viewer = NoAccess,
        NotSet = NoAccess,
        ReportAdmin = Admin,
        ReportOperator = Operator,
    }
}
