using Tallarel.Helpdesk.DomainModel.Statistics;

namespace Tallarel.HelpDesk.Statistics
{
    /// <summary>
    /// Keeps the statistics in the statistics context, from the job that computes them to the
    /// Courier module that reads them.
    /// </summary>
    public class StatisticsRepository : IStatisticsRepository, IGetStatisticsData
    {
        private readonly IStatisticsContext _statisticsContext;

        public StatisticsRepository(IStatisticsContext statisticsContext)
        {
            _statisticsContext = statisticsContext;
        }

        public void SetStatisticsData(StatisticsData statisticsData)
        {
            _statisticsContext.Statistics = statisticsData;
        }

        public StatisticsData GetStatisticsData()
        {
            return _statisticsContext.Statistics;
        }
    }
}
