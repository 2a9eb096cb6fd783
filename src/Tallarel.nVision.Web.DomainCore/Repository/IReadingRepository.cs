/*
 * Declares fetching one entity by the value of its primary key.
 */
namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface IReadingRepository<TPKey, TEntity> where TEntity : class, IEntity<TPKey>
    {
        TEntity Get(TPKey pkey);
    }
}
