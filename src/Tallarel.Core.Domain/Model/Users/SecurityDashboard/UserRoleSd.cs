/*
 * Security dashboard role; its only member, Admin, has value 0.
 */
namespace Tallarel.Core.Domain.Model.Users.SecurityDashboard;

public enum UserRoleSd
{
    Admin
}
