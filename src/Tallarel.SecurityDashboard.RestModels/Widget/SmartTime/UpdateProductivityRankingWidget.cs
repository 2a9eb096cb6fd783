/*
 * Request to update the productivity-ranking widget with a nullable group id and a sorting order,
 * matching the create request.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;

namespace Tallarel.SecurityDashboard.RestModels.Widget.SmartTime
{
    public class UpdateProductivityRankingWidget : UpdateWidget
    {
        public int? GroupId { get; set; }

        public ProductivitySortingOrder ProductivitySorting { get; set; }

        public override string Type => "ProductivityRankingWidget";
    }
}
