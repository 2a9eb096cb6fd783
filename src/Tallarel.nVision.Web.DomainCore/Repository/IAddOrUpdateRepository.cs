namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface IAddOrUpdateRepository<TPKey, TEntity> where TEntity : class, IEntity<TPKey>
    {
        /// <summary>
        /// Returns the key of the stored entity, whether it was added or an existing one updated.
        /// </summary>
        TPKey AddOrUpdate(TEntity entity);
    }
}
