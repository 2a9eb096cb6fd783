/*
 * Roles with implicit values: User 0, Operator 1, Admin 2.
 */
namespace Tallarel.Core.Domain.Model.Users;

public enum UserRoleNv
{
    User,
    Operator,
    Admin
}
