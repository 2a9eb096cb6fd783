using System.Linq;

namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface IReadingAllRepository<TPKey, TEntity> where TEntity : class, IEntity<TPKey>
    {
        /// <summary>
        /// The result is already ordered, so callers adding a sort should use ThenBy to keep it.
        /// </summary>
        IOrderedQueryable<TEntity> GetAll();
    }
}
