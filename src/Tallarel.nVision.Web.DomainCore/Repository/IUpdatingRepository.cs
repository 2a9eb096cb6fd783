/*
 * Updates through a TUpdater, which the constraints tie to the same key and entity types.
 */
namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface IUpdatingRepository<TPKey, TEntity, in TUpdater> where TEntity : class, IEntity<TPKey> where TUpdater : class, IEntityUpdater<TPKey, TEntity>
    {
        void Update(TUpdater updater);
    }
}
