/*
 * Exposes only an Id, typed like the key of its TEntity.
 */
namespace Tallarel.nVision.Web.DomainCore
{
    public interface IEntityUpdater<TPKey, TEntity> where TEntity : IEntity<TPKey>
    {
        TPKey Id { get; }
    }
}
