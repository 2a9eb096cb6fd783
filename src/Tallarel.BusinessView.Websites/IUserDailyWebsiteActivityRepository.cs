using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Websites
{
    public interface IUserDailyWebsiteActivityRepository : IReadingAllRepository<int, DomainModel.Websites.UserDailyWebsiteActivity>, IRemovingRepository<int>, ICompactingRepository<int, DomainModel.Websites.UserDailyWebsiteActivity>, IRemovingRangeRepository<int, DomainModel.Websites.UserDailyWebsiteActivity>, IAddingRangeRepository<int, DomainModel.Websites.UserDailyWebsiteActivity>
    {
        /// <summary>
        /// Returns a deferred query of daily website activity, narrowed by every filter in the given sequence.
        /// </summary>
        IQueryable<DomainModel.Websites.UserDailyWebsiteActivity> Get(IEnumerable<IFilter<DomainModel.Websites.UserDailyWebsiteActivity>> filters);
    }
}
