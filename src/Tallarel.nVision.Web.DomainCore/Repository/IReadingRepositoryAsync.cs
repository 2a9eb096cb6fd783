/*
 * Reads one entity by key asynchronously, as a task yielding that entity.
 */
using System.Threading.Tasks;

namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface IReadingRepositoryAsync<TPKey, TEntity> where TEntity : class, IEntity<TPKey>
    {
        Task<TEntity> GetAsync(TPKey pkey);
    }
}
