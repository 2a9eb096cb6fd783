/*
 * Defines a 2-by-2 Users ranking widget that adds an application category string to the group and
 * range settings of BaseUsersRankingWidget.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Users
{
    public class ApplicationsUsageByTotalTimeRankingWidget : BaseUsersRankingWidget
    {
        public string ApplicationCategory { get; set; }
        public override int Height { get { return 2; } }

        public override int Width { get { return 2; } }
    }
}
