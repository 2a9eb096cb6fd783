namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface ICompactingRepository<TPKey, TEntity> where TEntity : class, IEntity<TPKey>
    {
        /// <summary>
        /// Merges the entity into the row with the same key and period.
        /// </summary>
        void Compact(TEntity compactEntity);
    }
}
