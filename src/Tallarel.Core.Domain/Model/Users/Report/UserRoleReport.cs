/*
 * Report access levels with implicit values, from Admin 0 through SpecificUsers 3.
 */
namespace Tallarel.Core.Domain.Model.Users.Report;

public enum UserRoleReport
{
    Admin,
    Operator,
    NoAccess, SpecificUsers
}
