/*
 * Combines generic add, read, read-all, update and remove repository contracts for User entities
 * keyed by int, with UserUpdater describing updates.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users.LocalUserCache
{
  using System.Linq;

  using Tallarel.Helpdesk.DomainCore.Repository;
  using Tallarel.nVision.Web.DomainCore.Repository;

  internal interface ILocalUserRepository : 
    IAddingRepository<int, User>, 
    IReadingRepository<int, User>,
    IReadingAllRepository<int, User>, 
    IUpdatingRepository<int, User, UserUpdater>,
    IRemovingRepository<int>
  {
    /// <summary>
    /// Returns whether a user with that id exists and outputs it.
    /// </summary>
    bool TryGet(int userId, out User user);
    IQueryable<User> GetByRole(UserRole userRole);
  }
}
