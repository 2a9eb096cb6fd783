/*
 * Business view roles with implicit values: EndUser 0 and Admin 1.
 */
namespace Tallarel.Core.Domain.Model.Users.BusinessView;

public enum UserRoleSt
{
    EndUser,
    Admin
}
