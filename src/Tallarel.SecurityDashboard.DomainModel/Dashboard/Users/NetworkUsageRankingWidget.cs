/*
 * Defines a 2-by-2 Users ranking widget that adds a SortingColumn choice to the inherited group
 * and range settings.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Users
{
    public class NetworkUsageRankingWidget : BaseUsersRankingWidget
    {
        public SortingColumn SortingColumn { get; set; }
        public override int Height { get { return 2; } }

        public override int Width { get { return 2; } }
    }
}
