/*
 * A single call that returns the Helpdesk's statistics as StatisticsData.
 */
using Tallarel.Helpdesk.DomainModel.Statistics;

namespace Tallarel.Helpdesk.CourierApi.Modules
{
    public interface IStatisticsModule
    {
        StatisticsData GetStatisticsData();
    }
}
