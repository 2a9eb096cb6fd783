/*
 * The three user roles: EndUser, Agent and Admin.
 */
namespace Tallarel.Helpdesk.DomainModel.Users
{
    public enum UserRole
    {
        EndUser,
        Agent,
        Admin
    }
}
