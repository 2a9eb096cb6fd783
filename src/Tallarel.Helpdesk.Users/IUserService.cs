/*
 * Read-only contract for querying helpdesk users. It returns single users or IQueryable sequences
 * that callers can narrow with IFilter and IOrder. Separate members cover users marked deleted,
 * replacement users and the super admin's id.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users
{
    public interface IUserService
    {
        User Get(int id);

        IQueryable<User> GetUsers();
        IQueryable<User> GetUsers(IEnumerable<IFilter<User>> filters);
        IQueryable<User> GetUsers(IEnumerable<IFilter<User>> filters, IOrder<User> ordering);

        IQueryable<User> GetUsersByRole(UserRoleHd userRoleHd);

        /// <summary>
        /// Try-pattern lookup: returns whether the user exists and passes it out, as an alternative
        /// to Get.
        /// </summary>
        bool TryGetUser(int id, out User user);

        User GetReplacementUser(int replacementUserId);

        /// <summary>
        /// Unlike Get, this lookup includes deleted users.
        /// </summary>
        User GetWithDeleted(int userId);

        IQueryable<User> GetUsersWithDeleted();

        int GetSuperAdminId();
    }
}
