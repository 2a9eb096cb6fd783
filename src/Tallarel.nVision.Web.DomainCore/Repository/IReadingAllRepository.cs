using System.Linq;

namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface IReadingAllRepository<TPKey, TEntity> where TEntity : class, IEntity<TPKey>
    {
        /// <summary>
        /// The result is a query over the store, so filtering and paging added by the caller run
        /// there.
        /// </summary>
        IQueryable<TEntity> GetAll();
    }
}
