/*
 * Request to update the applications-usage-by-activity-time ranking widget; it names the group by
 * string id and type, plus an application category.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Users
{
    public class UpdateApplicationsUsageByActivityTimeRankingWidget : UpdateWidget
    {
        public string ApplicationCategory { get; set; }

        public string GroupId { get; set; }

        public string GroupType { get; set; }

        public override string Type => "ApplicationsUsageByActivityTimeRankingWidget";
    }
}
