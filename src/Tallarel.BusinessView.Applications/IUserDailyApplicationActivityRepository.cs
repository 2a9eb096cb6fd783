/*
 * Repository contract for daily user application activity keyed by int. It combines read,
 * read-all, add, add-range, compacting, remove and remove-range.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Applications
{
    public interface IUserDailyApplicationActivityRepository : IReadingRepository<int, DomainModel.Applications.UserDailyApplicationActivity>, IReadingAllRepository<int, DomainModel.Applications.UserDailyApplicationActivity>, IAddingRepository<int, DomainModel.Applications.UserDailyApplicationActivity>, ICompactingRepository<int, DomainModel.Applications.UserDailyApplicationActivity>, IRemovingRepository<int>, IRemovingRangeRepository<int, DomainModel.Applications.UserDailyApplicationActivity>, IAddingRangeRepository<int, DomainModel.Applications.UserDailyApplicationActivity>
    {
        /// <summary>
        /// Returns rows matching filters such as the DailyApplicationFilters classes. Each filter
        /// is an expression, so the query provider can translate it instead of running it in
        /// memory.
        /// </summary>
        IQueryable<DomainModel.Applications.UserDailyApplicationActivity> Get(IEnumerable<IFilter<DomainModel.Applications.UserDailyApplicationActivity>> filters);
    }
}
