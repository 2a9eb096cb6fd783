/*
 * Maps a group productivity summary to the REST ProductivitySummaryGroup, keyed by the group id.
 * The index is cast to decimal and the average time is passed through unchanged.
 */
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.BusinessView.RestModels.Resources.Groups;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.GroupsPresenters
{
    public class GroupProductivitySummaryPresenter : IPresenter<GroupProductivitySummary, ProductivitySummaryGroup>
    {
        public ProductivitySummaryGroup Present(GroupProductivitySummary presentable)
        {
            // Target-typed new builds the return type ProductivitySummaryGroup. A null input
            // throws here.
            return new()
            {
                Id = presentable.GroupId,
                ProductivityIndex = (decimal)presentable.ProductivityIndex,
                AverageTime = presentable.AverageProductiveTime
            };
        }
    }
}
