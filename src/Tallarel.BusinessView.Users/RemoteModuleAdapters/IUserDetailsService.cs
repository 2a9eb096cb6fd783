/*
 * Queries users joined with supervisor details, the user groups for a user, and the users
 * supervised by a given id; most results are IQueryable, so callers can compose them further.
 */
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.nVision.Web.DomainCore;
using System.Linq;
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.Users.RemoteModuleAdapters
{
    public interface IUserDetailsService
    {
        /// <summary>
        /// accessibleUsers defaults to null, so callers may omit it, while onlyContacts must always
        /// be given.
        /// </summary>
        IQueryable<UserWithSupervisorDetails> GetUserDetails(IEnumerable<IFilter<UserWithSupervisorDetails>> filters, IOrder<UserWithSupervisorDetails> ordering, bool onlyContacts, IQueryable<User> accessibleUsers = null);

        UserWithSupervisorDetails GetUserDetails(User user);

        IQueryable<UserGroup> GetUserGroups(User user);

        IQueryable<UserWithSupervisorDetails> GetUsersSupervisedBy(int userId, IEnumerable<IFilter<User>> filters, IOrder<User> ordering);
    }
}
