/*
 * Values 0 to 4, with EndUser as the default; Deny, HdStaff and HdAdmin alias NoAccess (3), Agent
 * (1) and Admin (2).
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Enums
{
    public enum UserRoleHd
    {
        EndUser,
        Agent,
        Admin,
        NoAccess,
        Hidden,
        Deny = NoAccess,
        HdStaff = Agent,
        HdAdmin = Admin,
    }
}
