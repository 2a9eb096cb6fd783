/*
 * Declares storing one new entity; the class constraint rules out value-type entities.
 */
namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface IAddingRepository<TPKey, TEntity> where TEntity : class, IEntity<TPKey>
    {
        void Add(TEntity newEntity);
    }
}
