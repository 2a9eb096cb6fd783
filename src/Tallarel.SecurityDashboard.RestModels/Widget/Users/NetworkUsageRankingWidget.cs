/*
 * View of the network-usage ranking widget; it returns the group object and the chosen sorting
 * column.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Users
{
    public class NetworkUsageRankingWidget : WidgetModel
    {
        public NVisionGroupWithParent Group { get; set; }

        public SortingColumn SortingColumn { get; set; }

        public override string Type => "NetworkUsageRankingWidget";
    }
}
