using System.Linq;

namespace Tallarel.nVision.Web.DomainCore.DomainModels
{
    /// <summary>
    /// The reads of the local user cache that also see deleted users.
    /// </summary>
    public interface ISimpleLocalUserRepository<TUser, TKey, in TUpdater>
        where TUser : class, IEntity<TKey>
        where TUpdater : class, IEntityUpdater<TKey, TUser>
    {
        TUser GetWithDeleted(TKey id);

        IQueryable<TUser> GetAllWithDeleted();
    }
}
