using System.Linq;

namespace Tallarel.nVision.Web.DomainCore.Repository
{
    /// <summary>
    /// Reads every entity, those marked deleted included, e.g. to name them in old reports.
    /// </summary>
    public interface IReadingAllRepositoryWithDeleted<TPKey, TEntity> where TEntity : IEntity<TPKey>
    {
        IQueryable<TEntity> GetAllWithDeleted();
    }
}
