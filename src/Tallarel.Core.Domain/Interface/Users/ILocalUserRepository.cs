/*
 * Repository contract for local users. It layers add, read, read-all, try-read, update and remove
 * operations over ISimpleLocalUserRepository and adds a query of users by role.
 */
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.DomainModels;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Core.Domain.Interface.Users;

public interface ILocalUserRepository<TUser, in TUserRole, TKey, TUpdater>
    : ISimpleLocalUserRepository<TUser, TKey, TUpdater>,
        IAddingRepository<TKey, TUser>,
        IReadingRepository<TKey, TUser>,
        IUpdatingRepository<TKey, TUser, TUpdater>,
        IRemovingRepository<TKey>,
        IReadingAllRepository<TKey, TUser>,
        ITryReadingRepository<TKey, TUser>
    where TUser : class, IEntity<TKey>
    where TUpdater : class, IEntityUpdater<TKey, TUser>
{
    /// <summary>
    /// Returns an IQueryable, so callers can compose further filters before the query runs.
    /// TUserRole is only ever passed in, which is why it is contravariant.
    /// </summary>
    IQueryable<TUser> GetByRole(TUserRole userRole);
}
