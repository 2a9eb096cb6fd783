/*
 * Request to create the productivity-ranking widget with a nullable group id and a sorting order;
 * the view returns the whole group instead.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;

namespace Tallarel.SecurityDashboard.RestModels.Widget.SmartTime
{
    public class NewProductivityRankingWidget : NewWidget
    {
        public int? GroupId { get; set; }

        public ProductivitySortingOrder ProductivitySorting { get; set; }

        public override string Type => "ProductivityRankingWidget";
    }
}
