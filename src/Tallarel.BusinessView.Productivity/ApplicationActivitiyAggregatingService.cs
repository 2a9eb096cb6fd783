/*
 * Builds a query that rolls per-unit application activity up into one row per application per
 * calendar day, adding up durations and keeping the earliest and latest unit start times.
 */
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Activity;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.PrivateActivities;

namespace Tallarel.BusinessView.Productivity
{
    /// <summary>
    /// Processes application activities.
    /// </summary>
    public class ApplicationActivitiyAggregatingService : Tallarel.BusinessView.Productivity.IApplicationActivitiyAggregatingService
    {
        /// <summary>
        /// Groups the list of applications by day and returns the grouped collection.
        /// </summary>
        public IQueryable<ApplicationActivity> GetDataGroupedByDay(IQueryable<UserApplicationActivityUnit> applicationActivityUnits)
        {			
            // TruncateTime drops the time of day inside the database query, so units at 09:15 and
            // 14:40 on one day for one application form a single group: StartOfUnit becomes
            // midnight, FirstUsage 09:15, LastUsage 14:40, Duration the sum.
            return applicationActivityUnits
                .GroupBy(activity => new { StartOfUnit = DbFunctions.TruncateTime(activity.StartOfUnit), Application = activity.Application })
                .Select(groupedActivity => new ApplicationActivity
                {
                    StartOfUnit = groupedActivity.Key.StartOfUnit.Value,
                    Application = groupedActivity.Key.Application,                    
                    Duration = groupedActivity.Sum(x => x.Duration),
                    FirstUsage = groupedActivity.Min(x => x.StartOfUnit), 
                    LastUsage = groupedActivity.Max(x => x.StartOfUnit)
                });                       
        }
    }
}
