/*
 * Wraps a Db instance created eagerly and replaceable only inside this class.
 */
namespace Tallarel.Helpdesk.DomainModel.Statistics
{
    public class StatisticsData
    {
        public StatisticsData()
        {
            Db = new Db();
        }

        public Db Db { get; private set; }
    }
}
