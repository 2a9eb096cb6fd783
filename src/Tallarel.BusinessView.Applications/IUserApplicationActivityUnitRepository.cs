using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Applications
{
    /// <summary>
    /// Keyed by int. Because the filtered Get returns an IOrderedQueryable, callers can add ThenBy
    /// ordering, further filters or paging before the query runs.
    /// </summary>
    public interface IUserApplicationActivityUnitRepository : IReadingRepository<int, DomainModel.Applications.UserApplicationActivityUnit>, IReadingAllRepository<int, DomainModel.Applications.UserApplicationActivityUnit>, IAddingRepository<int, DomainModel.Applications.UserApplicationActivityUnit>, ICompactingRepository<int, DomainModel.Applications.UserApplicationActivityUnit>, IRemovingRepository<int>, IRemovingRangeRepository<int, DomainModel.Applications.UserApplicationActivityUnit>, IAddingRangeRepository<int, DomainModel.Applications.UserApplicationActivityUnit>
    {
        /// <summary>
        /// Returns unit activity narrowed by every filter in the given sequence, oldest unit first.
        /// </summary>
        IOrderedQueryable<DomainModel.Applications.UserApplicationActivityUnit> Get(IEnumerable<IFilter<DomainModel.Applications.UserApplicationActivityUnit>> filters);
    }
}
