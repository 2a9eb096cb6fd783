using Tallarel.Helpdesk.DomainModel.Statistics;

namespace Tallarel.HelpDesk.Statistics
{
    /// <summary>
    /// Reads the last statistics, as nVision asks for them over Courier.
    /// </summary>
    public interface IGetStatisticsData
    {
        StatisticsData GetStatisticsData();
    }
}
