/*
 * Request to update the network-usage ranking widget; it names the group by string id and type and
 * picks the sorting column, matching the create request.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Users
{
    public class UpdateNetworkUsageRankingWidget : UpdateWidget
    {
        public string GroupId { get; set; }

        public string GroupType { get; set; }

        public SortingColumn SortingColumn { get; set; }

        public override string Type => "NetworkUsageRankingWidget";
    }
}
