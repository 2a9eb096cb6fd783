/*
 * View of the productivity-ranking widget; it returns the group with its parent chain, where
 * requests send a nullable integer group id.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;

namespace Tallarel.SecurityDashboard.RestModels.Widget.SmartTime
{
    public class ProductivityRankingWidget : WidgetModel
    {
        public NVisionGroupWithParent Group { get; set; }

        public ProductivitySortingOrder ProductivitySorting { get; set; }

        public override string Type => "ProductivityRankingWidget";
    }
}
