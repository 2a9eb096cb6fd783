namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface ITryReadingRepository<TPKey, TEntity> where TEntity : class, IEntity<TPKey>
    {
        /// <summary>
        /// Returns false, and null in entity, when no entity has the key.
        /// </summary>
        bool TryGet(TPKey pkey, out TEntity entity);
    }
}
