using Tallarel.Helpdesk.DomainModel.Statistics;

namespace Tallarel.HelpDesk.Statistics
{
    /// <summary>
    /// Where the statistics job stores what it computed.
    /// </summary>
    public interface IStatisticsRepository
    {
        void SetStatisticsData(StatisticsData statisticsData);
    }
}
