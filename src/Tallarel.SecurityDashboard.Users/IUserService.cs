/*
 * Contract for fetching one user by id and the users belonging to a group.
 */
using Tallarel.SecurityDashboard.DomainModel.Users;
using System.Linq;

namespace Tallarel.SecurityDashboard.Users
{
    public interface IUserService
    {
        User Get(int id);
        IQueryable<User> GetUsersInGroup(int idGroup);
    }
}
