/*
 * Write-side user roles: end user 0, agent 1, admin 2.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
    public enum UserRole
    {
        EndUser = 0,
        Agent = 1,
        Admin = 2
    }
}
