/*
 * Converts one time unit of group productivity into the REST day-summary resource. It copies the
 * unit start and casts both the index and the average productive time to decimal.
 */
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.BusinessView.RestModels.Resources.Groups;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.GroupsPresenters
{
    public class
        GroupProductivityInTimeUnitPresenter : IPresenter<GroupProductivityInTimeUnit, ProductivitySummaryGroupForDay>
    {
        public ProductivitySummaryGroupForDay Present(GroupProductivityInTimeUnit presentable)
        {
            // There is no null check here, so a null input throws NullReferenceException.
            return new ProductivitySummaryGroupForDay
            {
                StartOfUnit = presentable.StartOfUnit,
                ProductivityIndex = (decimal) presentable.ProductivityIndex,
                AverageTime = (decimal) presentable.AverageProductiveTime
            };
        }
    }
}
