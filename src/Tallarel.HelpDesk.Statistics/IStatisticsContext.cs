using Tallarel.Helpdesk.DomainModel.Statistics;

namespace Tallarel.HelpDesk.Statistics
{
    /// <summary>
    /// Holds the last usage statistics of the helpdesk, as the statistics job computed them.
    /// </summary>
    public interface IStatisticsContext
    {
        StatisticsData Statistics { get; set; }
    }
}
