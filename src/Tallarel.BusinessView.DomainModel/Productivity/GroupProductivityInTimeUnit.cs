/*
 * Extends a time-unit productivity record with an average productive time stored as a double.
 */
namespace Tallarel.BusinessView.DomainModel.Productivity
{
    public class GroupProductivityInTimeUnit : ProductivityInTimeUnit
    {
        public double AverageProductiveTime { get; set; }
    }
}
