using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Domain.Interface.RawActivity
{
    /// <summary>
    /// Repository for raw application activity entries, taken in batches by the compacting.
    /// </summary>
    public interface IRawApplicationActivityRepository
        : IReadingRepository<int, RawApplicationActivity>,
            IReadingAllRepository<int, RawApplicationActivity>,
            IBulkReadingRepository<int, RawApplicationActivity>,
            IAddingRepository<int, RawApplicationActivity>,
            IRemovingRepository<int>,
            IRemovingRangeRepository<int, RawApplicationActivity>
    {
    }
}
