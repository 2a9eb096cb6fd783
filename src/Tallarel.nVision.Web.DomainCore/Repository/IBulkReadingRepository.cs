using System.Linq;

namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface IBulkReadingRepository<TPKey, TEntity> where TEntity : class, IEntity<TPKey>
    {
        /// <summary>
        /// The next rows to process, oldest first; without a size the configured batch size
        /// applies.
        /// </summary>
        IQueryable<TEntity> TakeNextBatch(int? batchSize = null);
    }
}
