/*
 * Adds a group id and an integer average productive time to a productivity summary.
 */
namespace Tallarel.BusinessView.DomainModel.Productivity
{
    public class GroupProductivitySummary : ProductivitySummary
    {
        public int GroupId { get; set; }
        public int AverageProductiveTime { get; set; }
    }
}
