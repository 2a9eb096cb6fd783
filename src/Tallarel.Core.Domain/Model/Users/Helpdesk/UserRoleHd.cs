/*
 * Helpdesk roles with implicit values: EndUser 0, Agent 1, Admin 2.
 */
namespace Tallarel.Core.Domain.Model.Users.Helpdesk;

public enum UserRoleHd
{
    EndUser,
    Agent,
    Admin
}
