/*
 * Contract that reshapes a query of website activity units into per-day WebsiteActivity rows.
 */
using System.Linq;
using Tallarel.BusinessView.DomainModel.Activity;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.Productivity
{
    public interface IWebsiteActivitiyAggregatingService
    {
        IQueryable<WebsiteActivity> GetDataGroupedByDay(IQueryable<UserWebsiteActivityUnit> websiteActivityUnits);
    }
}
