/*
 * Combines per-unit website activity into one row for each calendar day, website and application.
 * Because it builds on IQueryable with DbFunctions.TruncateTime, the grouping is meant to be
 * translated by Entity Framework into the database query.
 */
using System.Linq;
using Tallarel.BusinessView.DomainModel.Activity;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.Productivity
{
    public class WebsiteActivitiyAggregatingService : IWebsiteActivitiyAggregatingService
    {
        public IQueryable<WebsiteActivity> GetDataGroupedByDay(IQueryable<UserWebsiteActivityUnit> websiteActivity)
        {
            // TruncateTime removes the time of day and returns a nullable date, which is why the
            // Select reads Key.StartOfUnit.Value. For example, units at 09:15 and 17:40 on the
            // same day for the same site and application become one row. Its Duration is the sum
            // of both, FirstUsage is 09:15 and LastUsage is 17:40.
            return websiteActivity.GroupBy(activity => new { StartOfUnit = System.Data.Entity.DbFunctions.TruncateTime(activity.StartOfUnit), activity.Website, activity.Application })
                                  .Select(groupedActivity => new WebsiteActivity
                                  {
                                      StartOfUnit = groupedActivity.Key.StartOfUnit.Value,
                                      Website = groupedActivity.Key.Website,
                                      Application = groupedActivity.Key.Application,
                                      Duration = groupedActivity.Sum(x => x.Duration),
                                      FirstUsage = groupedActivity.Min(x => x.StartOfUnit),
                                      LastUsage = groupedActivity.Max(x => x.StartOfUnit)
                                  });
        }
    }
}
