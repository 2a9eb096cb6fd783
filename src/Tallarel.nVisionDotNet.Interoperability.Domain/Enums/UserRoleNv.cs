/*
 * Three distinct values, User 0, Operator 1 and Admin 2; the other five names reuse them.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Enums;

public enum UserRoleNv
{
    User,
    Operator,
    Admin,
    UserDeny = User,
    Manager = Operator,
    GroupServiceDeskModerator = Operator,
    Sd = Admin,
    FullAdmin = Admin,
}
