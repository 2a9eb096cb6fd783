/*
 * Aggregate productivity figures: a double index and integer times for total work, activity,
 * productive, unproductive, neutral, away and private time. Subclasses add user or group details.
 */
namespace Tallarel.BusinessView.DomainModel.Productivity
{
    public class ProductivitySummary
    {
        public double ProductivityIndex { get; set; }
        public int TotalWorkTime { get; set; }
        public int ActivityTime { get; set; }
        public int ProductiveTime { get; set; }
        public int UnProductiveTime { get; set; }
        public int NeutralTime { get; set; }
        public int AwayTime { get; set; }
        public int PrivateTime { get; set; }
    }
}
