/*
 * Returns statistics data from the resolved service inside one context scope; SaveChanges is not
 * called here, and the result is returned before the scope is disposed.
 */
using Tallarel.Courier;
using Tallarel.Helpdesk.DomainModel.Statistics;
using Tallarel.HelpDesk.Statistics;

namespace Tallarel.Helpdesk.CourierApi.Modules
{
    public class StatisticsModule : CourierModule, IStatisticsModule
    {
        public StatisticsData GetStatisticsData()
        {
            using (var ctx = new CourierContext())
            {
                var statisticDataService = ctx.Resolve<IGetStatisticsData>();
                return statisticDataService.GetStatisticsData();
            }
        }
    }
}
