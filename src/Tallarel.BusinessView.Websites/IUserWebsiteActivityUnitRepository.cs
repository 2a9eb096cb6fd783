using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Websites
{
    /// <summary>
    /// Website activity units per user. The repository supports reading, single and range removal,
    /// range adding and compaction.
    /// </summary>
    public interface IUserWebsiteActivityUnitRepository : IReadingAllRepository<int, DomainModel.Websites.UserWebsiteActivityUnit>, IRemovingRepository<int>, ICompactingRepository<int, DomainModel.Websites.UserWebsiteActivityUnit>, IRemovingRangeRepository<int, DomainModel.Websites.UserWebsiteActivityUnit>, IAddingRangeRepository<int, DomainModel.Websites.UserWebsiteActivityUnit>
    {
    }
}
