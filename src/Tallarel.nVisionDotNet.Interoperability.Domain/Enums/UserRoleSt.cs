/*
 * Two values, EndUser 0 (the default) and Admin 1; the other names are aliases.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Enums
{
    public enum UserRoleSt
    {
		EndUser,
        Admin,
        Janitor = EndUser,
        Manager = Admin,
        StAdmin = Admin,
    }
}
