/*
 * Request to create the applications-usage-by-activity-time ranking widget; it names the group by
 * string id and type, while the view returns a group object.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Users
{
    public class NewApplicationsUsageByActivityTimeRankingWidget : NewWidget
    {
        public string ApplicationCategory { get; set; }

        public string GroupId { get; set; }

        public string GroupType { get; set; }

        public override string Type => "ApplicationsUsageByActivityTimeRankingWidget";
    }
}
