/*
 * Repository contract for user groups. It combines adding, reading by key, reading all, updating
 * through a TUpdater and removing, and adds a TryGet lookup.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.DomainModels;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Core.Domain.Interface.Users;

/// <summary>
/// Groups must be reference-type entities keyed by TKey, and TUpdater must be an entity updater for
/// that same key and group type.
/// </summary>
public interface ILocalUserGroupRepository<TGroup, TKey, TUpdater>
    : IAddingRepository<TKey, TGroup>,
        IReadingRepository<TKey, TGroup>,
        IReadingAllRepository<TKey, TGroup>,
        IUpdatingRepository<TKey, TGroup, TUpdater>,
        IRemovingRepository<TKey>
    where TGroup : class, IEntity<TKey>
    where TUpdater : class, IEntityUpdater<TKey, TGroup>
{
    // ReSharper disable once UnusedMethodReturnValue.Global
    bool TryGet(TKey userGroupId, out TGroup userGroup);
}
